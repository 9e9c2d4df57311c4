/*
 * Carries one task's export record: identifiers, AB barcode, file format, variant code, an
 * optional lock Guid, and several flags stored as integers. It also holds expertise and
 * third-expertise marks as lists of integer arrays, the task's short answers, and an error message
 * pack.
 */
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public class RbdTask : IRbdTask
    {
        public int Id { get; set; }
        public string TaskID { get; set; }
        public string Identifier { get; set; }
        public string BarcodeAB { get; set; }
        public int TaskType { get; set; }
        public string FileFormat { get; set; }
        public int VariantCode { get; set; }
        public Guid? Lock { get; set; }
        public int ExpertiseCount { get; set; }
        public int IsEmpty { get; set; }
        public int UseBlankC { get; set; }
        public int NeedThird { get; set; }
        public int SendThird { get; set; }
        public int? MaskThird { get; set; }
        public int Checked { get; set; }
        public int Exported { get; set; }
        public List<int[]> Expertise { get; set; }
        public List<int[]> ThirdExpertise { get; set; }
        public List<ShortAnswer> ShortAnswers { get; set; }
        public MessagePack Error { get; set; }

        /// <summary>
        /// A new instance gets an empty MessagePack, so callers can add errors without a null
        /// check. The list properties start out null.
        /// </summary>
        public RbdTask()
        {
            Error = new MessagePack();
        }
    }
}
