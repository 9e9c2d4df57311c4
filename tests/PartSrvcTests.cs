/*
 * Drives ParticipantsProvider and ProtoBufProvider against protobuf files written into dir, the
 * folder inherited from TempFolderTest. Each test builds kits, packs or part files in memory,
 * serializes them with Write, and passes the returned path to the provider method under test. The
 * methods checked are reading, merging packs, counting answers, exporting expanded answers,
 * summing audio lengths and normalizing a participant. Absent files are named with
 * Path.Combine(dir, ...) but never written, so most tests also check what a method returns for a
 * path with no file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PartSrvc.Enums;
using PartSrvc.Models.Entities;
using PartSrvc.Provider;
using Xunit;

namespace Tests
{
    public class PartSrvcTests : TempFolderTest
    {
        /// <summary>
        /// Serializes value with ProtoBufProvider and writes the bytes to dir/name, returning the
        /// full path; writing the same name again overwrites the file, which later steps use to
        /// reserialize a changed object under one path.
        /// </summary>
        private string Write(string name, object value)
        {
            var path = Path.Combine(dir, name);
            File.WriteAllBytes(path, ProtoBufProvider.ProtoObjectToByteArray(value));
            return path;
        }

        /// <summary>
        /// Builds an Expanded-type AnswerKoge for the task with the given Added flag; called with
        /// no parts, the answer keeps an empty ExpandedAnswers list, as the answer-count test
        /// needs.
        /// </summary>
        private static AnswerKoge Expanded(int task, bool added, params ExpandedAnswer[] parts)
        {
            var answer = new AnswerKoge { TaskId = task, AnswerType = EnumCollections.AnswersType.Expanded, Added = added };
            answer.ExpandedAnswers.AddRange(parts);
            return answer;
        }

        /// <summary>
        /// A File-type ExpandedAnswer carrying a name and bytes; the export test shows the name
        /// ends up as the tail of the exported file's name.
        /// </summary>
        private static ExpandedAnswer FilePart(string name, byte[] data) =>
            new ExpandedAnswer { FullName = name, Data = data, ExpandedAnswersType = EnumCollections.ExpandedAnswersType.File };

        [Fact]
        public void ProtoBufRoundTripKeepsTheKit()
        {
            // The kit's GUID is never set here, so the comparison below checks that whatever value
            // the new object holds survives serialization.
            var kit = new ParticipantOfflineKoge { KimNumber = 123, KimBarcode = "2500000000123", UseFlag = 2 };
            kit.Answers.Add(Expanded(14, true, FilePart("a.py", new byte[] { 1, 2 })));
            var back = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineKoge>(ProtoBufProvider.ProtoObjectToByteArray(kit));
            Assert.Equal(kit.GUID, back.GUID);
            Assert.Equal("2500000000123", back.KimBarcode);
            // The nested bytes come back through two levels of lists: kit, answer, expanded part.
            Assert.Equal(new byte[] { 1, 2 }, back.Answers.Single().ExpandedAnswers.Single().Data);
            // Null goes both ways without throwing: serializing null gives null bytes, and
            // deserializing null bytes gives a null object.
            Assert.Null(ProtoBufProvider.ProtoObjectToByteArray(null));
            Assert.Null(ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineKoge>(null));
        }

        [Fact]
        public void ReadsAPart9_AndAMissingFileGivesNull()
        {
            var gia = new ParticipantOfflineGia9 { KimNumber = 7 };
            // The same .part9 extension serves both readers; which type is read depends only on
            // the method called.
            Assert.Equal(7, ParticipantsProvider.GetParticipantOfflineGia9FromFile(Write("g.part9", gia)).KimNumber);
            var kit = new ParticipantOfflineKoge { KimNumber = 8 };
            Assert.Equal(8, ParticipantsProvider.GetParticipantOfflineDallelinFromFile(Write("k.part9", kit)).KimNumber);
            // A path with no file yields null from either reader rather than an exception.
            Assert.Null(ParticipantsProvider.GetParticipantOfflineDallelinFromFile(Path.Combine(dir, "none.part9")));
            Assert.Null(ParticipantsProvider.GetParticipantOfflineGia9FromFile(Path.Combine(dir, "none.part9")));
        }

        [Fact]
        public void KeepsTheLaterOfTwoPacksWithOneGuid_AndListsAnUnreadableFile()
        {
            var guid = Guid.NewGuid();
            // Both packs carry one GUID and one participant with the same KimNumber, told apart
            // only by ExportTime and barcode.
            var late = new ParticipantDataPackGia9 { GUID = guid, ExportTime = new DateTime(2026, 6, 1, 11, 0, 0),
                Participants = new List<ParticipantOfflineGia9> { new ParticipantOfflineGia9 { KimNumber = 5, KimBarcode = "late" } } };
            var early = new ParticipantDataPackGia9 { GUID = guid, ExportTime = new DateTime(2026, 6, 1, 10, 0, 0),
                Participants = new List<ParticipantOfflineGia9> { new ParticipantOfflineGia9 { KimNumber = 5, KimBarcode = "early" } } };
            // Plain text that is not a protobuf pack, so reading it fails and goes into errors
            // while the other paths are still processed.
            File.WriteAllText(Path.Combine(dir, "bad.pack9"), "not a pack");
            var paths = new List<string> { Write("late.pack9", late), Path.Combine(dir, "bad.pack9"), Write("early.pack9", early) };

            var tasks = ParticipantsProvider.ParticipantDataPackGia9(1, paths, out var errors);
            // Assert.Single shows that two packs sharing a GUID yield one task, not one per file.
            var task = Assert.Single(tasks);
            Assert.Equal("late", task.BarcodeAB);
            Assert.Equal("late.pack9", task.PackName);
            // KimNumber 5 is expected as "00000005", padded with zeros to eight digits.
            Assert.Equal("00000005", task.KimNumber);
            // The part path is dir joined with the participant's own GUID plus ".part9", beside
            // the pack, not named after the pack's GUID.
            Assert.Equal(Path.Combine(dir, $"{late.Participants[0].GUID}.part9"), task.PartDirectory);
            // The failing file's name is put in parentheses and followed by a space before the
            // error text.
            Assert.StartsWith("(bad.pack9) ", Assert.Single(errors));

            // Reversed, the early pack comes first and the late one last, yet the late pack still
            // wins, so the choice rests on ExportTime and not on list order.
            paths.Reverse();
            Assert.Equal("late", Assert.Single(ParticipantsProvider.ParticipantDataPackGia9(1, paths, out errors)).BarcodeAB);
        }

        [Fact]
        public void DallelinPackGivesTheAnswerCountsOfEachKit()
        {
            var pack = new ParticipantDataPackKoge { SubjectCode = 25 };
            var used = new ParticipantOfflineKoge { KimNumber = 123, UseFlag = 2 };
            // Tasks 13 and 14 are Added expanded answers, and task 15 is an expanded answer that
            // is not Added.
            used.Answers.AddRange(new[] { Expanded(13, true), Expanded(14, true), Expanded(15, false) });
            used.Answers.Add(new AnswerKoge { TaskId = 1, AnswerType = EnumCollections.AnswersType.Short, Added = true, ShortAnswer = "42" });
            // A short answer that is empty and not Added, counted among all answers but not among
            // the added ones.
            used.Answers.Add(new AnswerKoge { TaskId = 2, AnswerType = EnumCollections.AnswersType.Short, ShortAnswer = "" });
            // blank is in use (UseFlag 2) but has no Added answer, and unused has UseFlag 1; each
            // leads to a different IsEmpty value below.
            var blank = new ParticipantOfflineKoge { UseFlag = 2 };
            blank.Answers.Add(Expanded(13, false));
            var unused = new ParticipantOfflineKoge { UseFlag = 1 };
            pack.Participants.AddRange(new[] { used, blank, unused });

            // The missing file adds no task and this overload takes no errors list, so the result
            // still has one task per participant of the one pack.
            var tasks = ParticipantsProvider.ParticipantDataPackDallelin(new List<string> { Write("p.pack9", pack), Path.Combine(dir, "missing.pack9") });
            Assert.Equal(3, tasks.Count);
            // Only the Added expanded answers count: 13 and 14, not 15.
            Assert.Equal(2, tasks[0].AnswersCCount);
            // Each task id is followed by ", ", including the last, giving "13, 14, ".
            Assert.Equal("13, 14, ", tasks[0].AnswersCList);
            // Only the short answer of task 1 is Added, so the count is 1, while AnswersAB on the
            // next line holds both short answers.
            Assert.Equal(1, tasks[0].AnswersABCount);
            Assert.Equal(2, tasks[0].AnswersAB.Count);
            // All five answers of the kit: three expanded and two short, Added or not.
            Assert.Equal(5, tasks[0].AnswersAllCount);
            Assert.Equal("00000123", tasks[0].KimNumber);
            Assert.Equal(0, tasks[0].IsEmpty);
            // The in-use kit without Added answers is createFromParts, and the UseFlag 1 kit on
            // the next line is fromFile.
            Assert.Equal((int)EnumCollections.AnswersEmpty.createFromParts, tasks[1].IsEmpty);
            Assert.Equal((int)EnumCollections.AnswersEmpty.fromFile, tasks[2].IsEmpty);
            Assert.Equal(0, tasks[0].UseBlankC);

            pack.SubjectCode = 5;
            // Only the pack's SubjectCode changed, from 25 to 5, and UseBlankC goes from 0 to 1.
            Assert.Equal(1, ParticipantsProvider.ParticipantDataPackDallelin(new List<string> { Write("p.pack9", pack) })[0].UseBlankC);

            used.Answers.Add(new AnswerKoge { TaskId = 3 });
            // An answer with its AnswerType left at the default makes the whole call throw exactly
            // Exception, since Assert.Throws does not accept subtypes.
            Assert.Throws<Exception>(() => ParticipantsProvider.ParticipantDataPackDallelin(new List<string> { Write("p.pack9", pack) }));
        }

        [Fact]
        public void ExportsTheExpandedAnswersBesideThePart_AndRefusesANameOutsideIt()
        {
            // KimNumber and KimVariant both appear in the exported file names below, the number
            // padded to eight digits.
            var kit = new ParticipantOfflineKoge { KimNumber = 123, KimVariant = 2 };
            kit.Answers.Add(Expanded(14, true, FilePart("a.py", new byte[] { 7, 8, 9 })));
            kit.Answers.Add(Expanded(13, false,
                new ExpandedAnswer { Textbox = "one ", ExpandedAnswersType = EnumCollections.ExpandedAnswersType.Textbox },
                new ExpandedAnswer { Textbox = "two", ExpandedAnswersType = EnumCollections.ExpandedAnswersType.Textbox }));

            // A null return means the export succeeded; the files land in the part file's folder,
            // here dir.
            Assert.Null(ParticipantsProvider.ExportFilesFromPartDallelin(Write("k.part9", kit)));
            // A file part is written under its own bytes as "Ответ {task}_{kim}_{variant}_{part
            // name}".
            Assert.Equal(new byte[] { 7, 8, 9 }, File.ReadAllBytes(Path.Combine(dir, "Ответ 14_00000123_2_a.py")));
            // Textbox parts are joined in order with no separator ("one " + "two") into one .txt
            // file written in Encoding.Default.
            Assert.Equal("one two", File.ReadAllText(Path.Combine(dir, "Ответ 13_00000123_2.txt"), Encoding.Default));

            // Relative to dir, "x/.." returns to dir and the two further ".." steps climb two
            // levels above it.
            kit.Answers[0].ExpandedAnswers[0].FullName = "x/../../../escape.py";
            Assert.Contains("Недопустимое имя файла", ParticipantsProvider.ExportFilesFromPartDallelin(Write("k.part9", kit)));
            // The checked folder is dir's grandparent, where that name would have resolved; the
            // refusal leaves nothing written there.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(dir)), "escape.py")));

            // With no answer Added, the export returns the message text instead of writing files,
            // even though expanded parts are still present.
            kit.Answers.ForEach(a => a.Added = false);
            Assert.Equal("У участника отсутствуют развернутые ответы", ParticipantsProvider.ExportFilesFromPartDallelin(Write("k.part9", kit)));
            // For an absent part file the reader's null result comes back as a message, not as an
            // exception.
            Assert.StartsWith("Part-файл не инициализирован(null).", ParticipantsProvider.ExportFilesFromPartDallelin(Path.Combine(dir, "none.part9")));
        }

        [Fact]
        public void SumsTheRecordedDurations_AndNormalizesAParticipant()
        {
            var part = new ParticipantOfflineGia9();
            // Only answers with two-byte AudioData are counted: 90 s + 120 s = 210 s, and the
            // one-byte recording's hour is left out.
            part.Answers.Add(new AnswerGia9 { AudioData = new byte[] { 1, 2 }, AudioLenght = TimeSpan.FromSeconds(90) });
            part.Answers.Add(new AnswerGia9 { AudioData = new byte[] { 1, 2 }, AudioLenght = TimeSpan.FromMinutes(2) });
            part.Answers.Add(new AnswerGia9 { AudioData = new byte[] { 1 }, AudioLenght = TimeSpan.FromHours(1) });
            Assert.Equal(TimeSpan.FromSeconds(210), ParticipantsProvider.GetDurationAnswersPart9(Write("g.part9", part)));
            // An absent part file sums to TimeSpan.Zero instead of failing.
            Assert.Equal(TimeSpan.Zero, ParticipantsProvider.GetDurationAnswersPart9(Path.Combine(dir, "none.part9")));

            var person = ParticipantsProvider.ParticipantOfflineNormalization(new ParticipantOfflineIs { Name = "Иван" });
            // Every unset string field comes back as "" while the given Name is kept.
            Assert.Equal(new[] { "", "Иван", "", "", "" }, new[] { person.Surname, person.Name, person.Secondname, person.DocumentSeries, person.DocumentNumber });
            // Null in gives null out.
            Assert.Null(ParticipantsProvider.ParticipantOfflineNormalization(null));
        }
    }
}
