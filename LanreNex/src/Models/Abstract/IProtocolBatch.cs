/*
 * Wraps a single Protocol with its Exam and the time the batch was created.
 */
using LanreNex.Models.Entities;
using System;

namespace LanreNex.Models.Abstract
{
    public interface IProtocolBatch
    {
        DateTime CreateDateTime { get; set; }
        Exam ExamGia { get; set; }
        Protocol Protocol { get; set; }
    }
}
