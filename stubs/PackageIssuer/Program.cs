// Stand-in for the upstream system that issues a station's package (not the real issuer):
// writes a sample data\McyPackage.xml (mode 0), or McyPackage.xml with data\pack\{PackId}.pack9
// and one {GUID}.part9 per participant (mode 1), through the project's own classes.
// Usage: PackageIssuer.exe <mode 0|1> <program folder> [kits]
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using LanreNex.Models.Entities;
using PartSrvc.Enums;
using PartSrvc.Models.Entities;
using PartSrvc.Provider;
using XmlTask = PartSrvc.Models.Entities.XmlTask;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("Usage: PackageIssuer.exe <mode 0|1> <program folder> [kits]"); return 2; }
        int mode = int.Parse(args[0]);
        int kits = args.Length > 2 ? int.Parse(args[2]) : 22;
        string data = Path.Combine(args[1], "data");
        Directory.CreateDirectory(Path.Combine(data, "pack"));

        var package = new McyPackage
        {
            PackId = Guid.NewGuid(), TestTypeCode = 1, ExamGlobalID = 1001, RegionCode = 77, RegionName = "Регион",
            SubjectCode = 25, SubjectName = "Информатика", ExamDate = DateTime.Today.ToString("yyyy.MM.dd"),
            StationCode = "1234", AuditoriumName = "12", PackageName = "Пакет-1", FileAddMode = 0
        };
        var pack = new ParticipantDataPackKoge
        {
            GUID = package.PackId, Region = package.RegionCode, SubjectCode = package.SubjectCode, SubjectName = package.SubjectName,
            SchoolCode = 1234, AuditoryCode = "0012", ExamDate = DateTime.Today, CreateTime = DateTime.Now, PackageName = package.PackageName,
            StationNumber = "1234", RegionName = package.RegionName, ExamGlobalId = package.ExamGlobalID
        };
        for (int i = 1; i <= kits; i++)
        {
            string barcode = (2500000000000L + i).ToString();
            if (mode == 0)
            {
                package.Tasks.Add(new XmlTask { TaskNum = (1000 + i).ToString("d8"), BarcodeAB = barcode, Variant = 1 + i % 4, Added = i == kits });
                continue;
            }
            var participant = new ParticipantOfflineKoge
            {
                SchoolCode = pack.SchoolCode, KimNumber = 1000 + i, KimVariant = 1 + i % 4, KimBarcode = barcode,
                StationNumber = pack.StationNumber, AudiencePlace = i.ToString(), CanDelete = i == kits
            };
            for (int task = 13; task <= 16; task++)
                participant.Answers.Add(new AnswerKoge { TaskId = task, AnswerType = EnumCollections.AnswersType.Expanded });
            if (i == 1)
            {
                // The first participant already handed in task 14 on the station.
                var answer = participant.Answers[1];
                answer.Added = true;
                answer.AnswerSubType = 14;
                var bytes = Encoding.UTF8.GetBytes("print(42)\n");
                answer.ExpandedAnswers.Add(new ExpandedAnswer
                {
                    Id = 1, FullName = "answer14.py", Name = "answer14", Extension = ".py", Data = bytes, Length = bytes.Length,
                    ExpandedAnswersType = EnumCollections.ExpandedAnswersType.File
                });
                participant.UseFlag = 2;
            }
            File.WriteAllBytes(Path.Combine(data, "pack", $"{participant.GUID}.part9"), ProtoBufProvider.ProtoObjectToByteArray(participant));
            foreach (var answer in participant.Answers)
                foreach (var expanded in answer.ExpandedAnswers) { expanded.Data = null; expanded.Length = 0; }
            pack.Participants.Add(participant);
        }
        using (var writer = new StreamWriter(Path.Combine(data, "McyPackage.xml"), false))
            new XmlSerializer(typeof(McyPackage)).Serialize(writer, package);
        if (mode == 1)
            File.WriteAllBytes(Path.Combine(data, "pack", $"{pack.GUID}.pack9"), ProtoBufProvider.ProtoObjectToByteArray(pack));
        Console.WriteLine($"Mode {mode}: {kits} kits written to {data}");
        return 0;
    }
}
