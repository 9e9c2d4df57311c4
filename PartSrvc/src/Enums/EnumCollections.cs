namespace PartSrvc.Enums 
{
    public static class EnumCollections
    {
        /// <summary>
        /// Values start at 1, so a default(0) value matches no named member and shows an unset
        /// type.
        /// </summary>
        public enum ExpandedAnswersType { 
            File = 1,
            Textbox = 2 
        }
        public enum AnswersType { 
            Short = 1,
            Expanded = 2 
        }
        /// <summary>
        /// Why a kit counts as empty; 0 means it is not empty.
        /// </summary>
        public enum AnswersEmpty {
            fromFile = 1,
            createFromParts = 2
        }
    }
}
