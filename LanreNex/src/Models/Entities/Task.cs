/*
 * Holds one task entry at a station for the task types 131, 132, 14, 151 and 152. Each type has a
 * stored id string and format, plus permission and opened flags; barcode, KIM number, third-check
 * mask, counts and lists sit alongside them. Members tagged ProtoMember are written by
 * protobuf-net with tags 1–19. The permission and opened flags, TaskType, IsEmpty, the server
 * fields and TaskName are not written. GetFormat picks the stored format string for a numeric task
 * type.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;
using System;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class Task : ITask
    {
        /// <summary>
        /// IsExist is tag 12, so a deserialized entry keeps whatever value was stored rather than
        /// this initial false.
        /// </summary>
        public Task()
        {
            IsExist = false;
        }
        
        [ProtoMember(1)]
        public Guid StationID { get; set; }
        [ProtoMember(2)]
        public string StationExamTasks131ID { get; set; }
        [ProtoMember(3)]
        public string Task131Format { get; set; }
        public bool Task131Permission { get; set; }
        public bool Task131Opened { get; set; }
        [ProtoMember(4)]
        public string StationExamTasks132ID { get; set; }
        [ProtoMember(5)]
        public string Task132Format { get; set; }
        public bool Task132Permission { get; set; }
        public bool Task132Opened { get; set; }
        [ProtoMember(6)]
        public string StationExamTasks14ID { get; set; }
        [ProtoMember(7)]
        public string Task14Format { get; set; }
        public bool Task14Permission { get; set; }
        public bool Task14Opened { get; set; }
        [ProtoMember(8)]
        public string StationExamTasks151ID { get; set; }
        [ProtoMember(9)]
        public string Task151Format { get; set; }
        public bool Task151Permission { get; set; }
        public bool Task151Opened { get; set; }
        [ProtoMember(10)]
        public string StationExamTasks152ID { get; set; }
        [ProtoMember(11)]
        public string Task152Format { get; set; }
        public bool Task152Permission { get; set; }
        public bool Task152Opened { get; set; }
        [ProtoMember(12)]
        public bool IsExist { get; set; }
        [ProtoMember(13)]
        public string Identifier { get; set; }
        [ProtoMember(14)]
        public int? MaskThird { get; set; }
        [ProtoMember(15)]
        public string BarcodeAB { get; set; }

        public int TaskType { get; set; }
        [ProtoMember(16)]
        public int ExpandedCount { get; set; }
        [ProtoMember(17)]
        public string ExpandedList { get; set; }
        public int IsEmpty { get; set; }
        [ProtoMember(18)]
        public int KimNumber { get; set; }
        [ProtoMember(19)]
        public int ShortCount { get; set; }

        public int ERBDExamGlobalID { get; set; }
        public string ObjectServer { get; set; }
        public int ObjectServerPort { get; set; }

        public string TaskName { get; set; }

        /// <summary>
        /// The parameter hides the TaskType property, so the property's value plays no part here.
        /// For example, GetFormat(151) returns Task151Format and GetFormat(13) returns null.
        /// </summary>
        public string GetFormat(int TaskType)
        {
            string Format = null;

            if(TaskType == 14)
            {
                Format = Task14Format;
            }
            else if(TaskType == 131)
            {
                Format = Task131Format;
            }
            else if (TaskType == 132)
            {
                Format = Task132Format;
            }
            else if(TaskType == 151)
            {
                Format = Task151Format;
            }
            else if(TaskType == 152)
            {
                Format = Task152Format;
            }
            else if (TaskType == 0)
            {
                Format = Task14Format;
            }

                // Null is returned for any type code not listed above, and also when the chosen
                // format was never set.
                return Format;
        }
        
    }
}
