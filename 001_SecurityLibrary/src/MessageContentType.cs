/*
 * MIME type strings that label message content: plain text, several audio, image and office
 * document formats, a wildcard for any audio type, and two types specific to this application for
 * group notifications and contacts. The class is sealed and holds only constants. Because they are
 * const, other assemblies keep the old values until they are rebuilt.
 */
namespace Security.Library
{
    public sealed class MessageContentType
    {
        #region " Existing Constants "

        public const string Text = "text/plain";

        public const string Gsm = "audio/gsm";

        public const string Aac = "audio/aac";
 
        public const string Mp4 = "audio/mp4";
 
        public const string Ogg = "audio/ogg";
 
        public const string Wav = "audio/x-wav";

        public const string Png = "image/png";

        public const string Jpg = "image/jpeg";

        public const string Gif = "image/gif";

        public const string Bmp = "image/bmp";

        public const string Pdf = "application/pdf";
        
        public const string Xls = "application/vnd.ms-excel";
        
        public const string Doc = "application/msword";

        public const string Ppt = "application/vnd.ms-powerpoint";
        
        public const string Docx = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
        
        public const string Pptx = "application/vnd.openxmlformats-officedocument.presentationml.presentation";
        
        public const string Xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

        #endregion

        #region " Constants "

        /// <summary>
        /// Covers the audio/ prefix shared by Gsm, Aac, Mp4, Ogg and Wav.
        /// </summary>
        public const string Audio = "audio/*";

        public const string GroupActions = "admin/notification";

        public const string ContactQuamefen = "contact/quamefen";

        #endregion
    }
}
