/*
 * Describes one exam as a protobuf-net contract: the exam Guid and global id, subject, date text,
 * region, expertise type and count, third-check setting, and test type code. The ProtoMember
 * numbers 1–12 are the serialized field tags. Changing or reusing a number breaks reading of data
 * already written.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;
using System;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class Exam : IExam
    {
        [ProtoMember(1)]
        public Guid ExamID { get; set; }
        [ProtoMember(2)]
        public int ERBDExamGlobalID { get; set; }
        [ProtoMember(3)]
        public int SubjectCode { get; set; }
        [ProtoMember(4)]
        public string SubjectName { get; set; }
        [ProtoMember(5)]
        public string ExamDate { get; set; }
        /// <summary>
        /// ExamManager fills this field in the form "name (date)" from SubjectName and ExamDate.
        /// </summary>
        [ProtoMember(6)]
        public string SubjectNameExamDate { get; set; }
        [ProtoMember(7)]
        public int RegionCode { get; set; }
        [ProtoMember(8)]
        public string RegionName { get; set; }
        [ProtoMember(9)]
        public int ExpertiseType { get; set; }
        [ProtoMember(10)]
        public int ExpertiseCount { get; set; }
        [ProtoMember(11)]
        public int ThirdCheck { get; set; }
        [ProtoMember(12)] 
        public int TestTypeCode { get; set; }
    }
}
