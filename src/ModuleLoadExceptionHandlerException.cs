/*
 * Extends the module-load exception with a second, nested exception and carries both in its text
 * and its serialized form. ToString lays out the type, the message, the primary exception and the
 * nested exception between marker lines. GetObjectData and the serialization constructor write and
 * read the nested exception under the same key.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace CrtImplementationDetails
{
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders: 0 is the exception type, 1 the message, 2 the inner exception text and 3
        /// the nested exception text.
        /// </summary>
        private const string formatString = "\n" + "{0}: {1}\n" + "--- Start of primary exception ---\n" + "{2}\n" + "--- End of primary exception ---\n" + "\n" + "--- Start of nested exception ---\n" + "{3}\n" + "--- End of nested exception ---\n";

        private Exception m_NestedException;
        public Exception NestedException
        {
            get { return m_NestedException; }
            set { m_NestedException = value; }
        }

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // This key must match the one GetObjectData writes, or GetValue throws during
            // deserialization.
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) :
            base(message, innerException)
        {
            NestedException = nestedException;
        }

        public override string ToString()
        {
            string innerExceptionText;
            if (InnerException != null)
                innerExceptionText = InnerException.ToString();
            else
                innerExceptionText = string.Empty;

            string nestedExceptionText;
            if (NestedException != null)
                nestedExceptionText = NestedException.ToString();
            else
                nestedExceptionText = string.Empty;

            // Nulls become empty text, so with no message and no nested exception the marker lines
            // still print, only with empty sections.
            return String.Format(formatString, GetType(), Message ?? string.Empty, innerExceptionText, nestedExceptionText);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }
}
