/*
 * Drives the fMain main window and the fExport dialog through their click handlers and checks what
 * they leave on disk and in memory. With 0 as Ui.Package's first argument the kits are held in
 * fMain.MCYPackage, McyPackage.xml and the local.inp zip; with 1 they are held in fMain.DataPack,
 * a .pack9 file and one .part9 per kit in the pack folder under Ui.Data. Answer writes task files
 * whose names carry barcode, task and extension, Entries and Pages read the zip and PDF results,
 * Part rereads a kit from disk, and Export and ThroughMain run the export dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ExportToVALNOREN_DALLELIN;
using Ionic.Zip;
using PartSrvc.Models.Entities;
using PartSrvc.Provider;
using Xunit;

namespace Tests
{
    public class ProgramTests : TempFolderTest
    {
        /// <summary>
        /// The file holds one line of Python; only the name matters to the load handlers, which
        /// check its barcode, task number and extension.
        /// </summary>
        private string Answer(string name)
        {
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, "print(42)\n");
            return path;
        }

        private static string[] Entries(string zip)
        {
            // The archive is disposed before returning, so the zip is not held open when a later
            // step adds to it.
            using (var archive = ZipFile.Read(zip))
                return archive.EntryFileNames.ToArray();
        }

        /// <summary>
        /// Rereads the kit's part file by GUID so assertions see what was saved to disk, not the
        /// in-memory object; after a delete the file is gone and the result is null.
        /// </summary>
        private static ParticipantOfflineKoge Part(ParticipantOfflineKoge kit) =>
            ParticipantsProvider.GetParticipantOfflineDallelinFromFile(Path.Combine(Ui.Data, "pack", $"{kit.GUID}.part9"));

        private static int Pages(string pdf)
        {
            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            // Closed in finally so the PDF file is released even if reading the page count throws.
            try { return reader.NumberOfPages; }
            finally { reader.Close(); }
        }

        private string[] Export(fExport export, string folder, Func<string, DialogResult> choose = null)
        {
            // The folder is placed in the dialog's SelectedPath before the export button's handler
            // is clicked.
            Ui.Get<FolderBrowserDialog>(export, "folderBrowserDialog1").SelectedPath = folder;
            return Ui.Answer(() => Ui.Click(export, "buttonExport_Click"), choose ?? (t => t.StartsWith("Экспорт:") ? DialogResult.Cancel : DialogResult.OK)).ToArray();
        }

        /// <summary>
        /// Opens the export dialog with the main window's button, hands it to act, and tells whether the
        /// main window takes clicks again after the dialog has closed.
        /// </summary>
        private static bool ThroughMain(fMain main, Action<fExport> act)
        {
            // main.Enabled is read only after the click returns, so the dialog is found from a
            // timer tick on the message loop, polled every 50 ms until a visible fExport exists.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true })
            {
                timer.Tick += (s, e) =>
                {
                    var open = Application.OpenForms.OfType<fExport>().FirstOrDefault(f => f.Visible);
                    if (open == null) return;
                    // Stopped before posting, so a later tick cannot run act a second time while
                    // the posted call is pending.
                    timer.Stop();
                    // Posted, so that the dialog's handlers run from its own message loop as a click's do;
                    // a dialog that stays open after act is closed, so that a failed export fails the test.
                    open.BeginInvoke(new Action(() => { act(open); if (!open.IsDisposed) open.Close(); }));
                };
                Ui.Click(main, "buttonExport_Click");
            }
            // True means the main window is enabled again once the dialog has gone.
            return main.Enabled;
        }

        [Fact]
        public void MainWindowShowsOneNumberedRowPerKit_AndASecondStartWarns()
        {
            Ui.Package(0, 3);
            using (var main = new fMain())
            {
                // Rows are numbered from 1 in the text of each row's groupBox1, one row per kit.
                Assert.Equal(new[] { "1", "2", "3" }, main.TaskPanels.Select(p => Ui.Get<GroupBox>(p, "groupBox1").Text));
                Assert.Equal("2500000000002", Ui.Get<Label>(main.TaskPanels[1], "labelTaskName").Text);
                Assert.Contains("Комплектов: 3", Ui.Get<Label>(main, "labelStatistic").Text);
            }
            // The mutex is created under the application's name without being owned, and that
            // alone makes the entry point show a single warning instead of starting.
            using (new Mutex(false, "ExportToVALNOREN_DALLELIN"))
                Assert.Contains("уже запущенная копия", Assert.Single(Ui.Answer(() => typeof(fMain).Assembly.EntryPoint.Invoke(null, null))));
        }

        [Fact]
        public void OfflineCollectorShowsTheParticipantsOfThePack()
        {
            Ui.Package(1, 2);
            using (var main = new fMain())
            {
                Assert.Equal(2, main.TaskPanels.Count);
                // Assert.Same shows each row's Tag is the very participant object from
                // fMain.DataPack, not a copy.
                Assert.Same(fMain.DataPack.Participants[0], main.TaskPanels[0].Tag);
                // The first kit's task 14 already holds a file, whose name the row shows.
                Assert.Equal("answer14.py", Ui.Get<TextBox>(main.TaskPanels[0], "textBox14").Text);
                Assert.Contains("Загружено файлов: 1", Ui.Get<Label>(main, "labelStatistic").Text);
            }
        }

        [Fact]
        public void LoadsATaskFileIntoTheArchive_AfterTheNameChecks()
        {
            Ui.Package(0, 2);
            using (var main = new fMain())
            {
                var row = main.TaskPanels[0];
                // A name with no extension is refused with one message and no follow-up question.
                Assert.Contains("отстуствует расширение", Assert.Single(Ui.Load(row, "button14Load_Click", Answer("2500000000001_14_noext"))));
                // With no barcode in the name a question is asked; answering Cancel ends with that
                // one message and nothing is loaded.
                Assert.Contains("штрихкод", Assert.Single(Ui.Load(row, "button14Load_Click", Answer("14_a.py"), t => DialogResult.Cancel)));
                Assert.Contains("номер задания", Assert.Single(Ui.Load(row, "button14Load_Click", Answer("2500000000001.py"), t => DialogResult.Cancel)));
                Assert.Contains(".lnk", Assert.Single(Ui.Load(row, "button14Load_Click", Answer("2500000000001_14_a.lnk"))));
                // None of the refused names created the archive.
                Assert.False(File.Exists(Path.Combine(Ui.Data, "local.inp")));

                var seen = Ui.Load(row, "button14Load_Click", Answer("2500000000001_14_a.py"));
                Assert.Contains("успешно добавлен", Assert.Single(seen));
                // The archive stores the file under a name built from the task number and a code,
                // not under the picked name.
                Assert.Equal(new[] { "14_00001001.py" }, Entries(Path.Combine(Ui.Data, "local.inp")));
                // McyPackage.xml records the stored name in the FileNew element for task 14.
                Assert.Contains("<FileNew14>14_00001001.py</FileNew14>", File.ReadAllText(Path.Combine(Ui.Data, "McyPackage.xml")));

                // An archive that already holds the picked file under its own path refuses it on the retry too:
                // the error is shown once.
                var held = Answer("2500000000002_14_b.py");
                // The file is added under its own path before the load handler runs, so the
                // handler's own add meets an entry that already exists.
                using (var archive = ZipFile.Read(Path.Combine(Ui.Data, "local.inp")))
                {
                    archive.AddFile(held);
                    archive.Save();
                }
                // Of all the messages, exactly one contains the add-error text.
                Assert.Single(Ui.Load(main.TaskPanels[1], "button14Load_Click", held), t => t.Contains("Ошибка при добавлении файла"));
            }
        }

        [Fact]
        public void OfflineCollectorPutsTheFileIntoTheKitsPart9()
        {
            Ui.Package(1, 2);
            using (var main = new fMain())
            {
                // The "132" in both the file name and the button becomes AnswerSubType 132 of the
                // answer for task 13.
                var file = Answer("2500000000002_132_b.py");
                Ui.Load(main.TaskPanels[1], "button132Load_Click", file);
                var answer = Part(fMain.DataPack.Participants[1]).Answers.Single(a => a.TaskId == 13);
                Assert.True(answer.Added);
                Assert.Equal(132, answer.AnswerSubType);
                // The part file holds the picked file's bytes as the answer's single expanded
                // part.
                Assert.Equal(File.ReadAllBytes(file), answer.ExpandedAnswers.Single().Data);
            }
        }

        [Fact]
        public void RecordsARefusal_InBothModes()
        {
            Ui.Package(0, 1);
            using (var main = new fMain())
            {
                Ui.Load(main.TaskPanels[0], "button15Load_Click", Answer("2500000000001_15_a.py"));
                Ui.Answer(() => Ui.Click(main.TaskPanels[0], "button15Refused_Click"));
                // Refusing task 15 also removes the file loaded for it a moment before, leaving
                // the archive empty, and sets failureFile15.
                Assert.Empty(Entries(Path.Combine(Ui.Data, "local.inp")));
                Assert.True(fMain.MCYPackage.Tasks[0].failureFile15);
            }
            Ui.Package(1, 1);
            using (var main = new fMain())
            {
                Ui.Answer(() => Ui.Click(main.TaskPanels[0], "button14Refused_Click"));
                var answer = Part(fMain.DataPack.Participants[0]).Answers.Single(a => a.TaskId == 14);
                // In pack mode the refusal is kept on the answer itself, with no expanded parts.
                Assert.True(answer.Refused);
                Assert.Empty(answer.ExpandedAnswers);
            }
        }

        [Fact]
        public void MarksAKitUnusedAndRestoresIt_InBothModes()
        {
            foreach (var mode in new[] { 0, 1 })
            {
                // Each mode starts from a fresh package and a new main window.
                Ui.Package(mode, 2);
                using (var main = new fMain())
                {
                    var row = main.TaskPanels[0];
                    Ui.Answer(() => Ui.Click(row, "buttonKimRefused_Click"));
                    Assert.Contains("Не использовалось: 1", Ui.Get<Label>(main, "labelStatistic").Text);
                    // Marking a kit unused sets EmptyTask in mode 0 and UseFlag 1 in mode 1.
                    Assert.True(mode == 0 ? fMain.MCYPackage.Tasks[0].EmptyTask : Part(fMain.DataPack.Participants[0]).UseFlag == 1);
                    Ui.Answer(() => Ui.Click(row, "buttonKimRefused_Click"));
                    // The same button toggles back; in pack mode the restored UseFlag is 0.
                    Assert.True(mode == 0 ? !fMain.MCYPackage.Tasks[0].EmptyTask : Part(fMain.DataPack.Participants[0]).UseFlag == 0);
                }
            }
        }

        [Fact]
        public void DeletesAnAddedKitAfterConfirmation_InBothModes()
        {
            foreach (var mode in new[] { 0, 1 })
            {
                Ui.Package(mode, 3);
                using (var main = new fMain())
                {
                    var last = main.TaskPanels[2];
                    Assert.True(Ui.Get<PictureBox>(last, "pictureBoxDelete").Enabled);
                    // Only the last row's delete picture is enabled; the first row's is not.
                    Assert.False(Ui.Get<PictureBox>(main.TaskPanels[0], "pictureBoxDelete").Enabled);
                    // Taken before deleting, as the row and its Tag are gone afterwards and the
                    // kit's GUID is still needed to find its part file.
                    var kit = last.Tag as ParticipantOfflineKoge;
                    // Answering Cancel keeps all three rows.
                    Ui.Answer(() => Ui.Click(last, "pictureBoxDelete_Click"), t => DialogResult.Cancel);
                    Assert.Equal(3, main.TaskPanels.Count);
                    // Confirming yields one message naming the kit's barcode and removes its row.
                    Assert.Contains("2500000000003", Assert.Single(Ui.Answer(() => Ui.Click(last, "pictureBoxDelete_Click"))));
                    Assert.Equal(2, main.TaskPanels.Count);
                    if (mode == 0)
                        Assert.DoesNotContain("2500000000003", File.ReadAllText(Path.Combine(Ui.Data, "McyPackage.xml")));
                    else
                    {
                        // In pack mode the kit's part file is deleted and the .pack9 file is
                        // rewritten with the two remaining participants.
                        Assert.Null(Part(kit));
                        var pack = ProtoBufProvider.ProtoByteArrayToObject<ParticipantDataPackKoge>(File.ReadAllBytes(Path.Combine(Ui.Data, "pack", $"{fMain.DataPack.GUID}.pack9")));
                        Assert.Equal(2, pack.Participants.Count);
                    }
                }
            }
        }

        [Fact]
        public void ExportsTheArchiveAndTheAct_AndARepeatExportKeepsTheAnswerFiles()
        {
            Ui.Package(0, 22);
            using (var main = new fMain())
            {
                // Shown before the dialog is opened through it, since ThroughMain then reads
                // whether the window is enabled again.
                main.Show();
                // Cancelling the dialog leaves the main window enabled.
                Assert.True(ThroughMain(main, open => Ui.Click(open, "buttonCancel_Click")));
                // No folder gives one message asking for a directory, and a folder with no loaded
                // files gives another on the next line.
                Assert.Contains("Укажите директорию", Assert.Single(Export(new fExport(), "")));
                Assert.Contains("Отсутствуют загруженные", Assert.Single(Export(new fExport(), dir)));
                Ui.Load(main.TaskPanels[0], "button131Load_Click", Answer("2500000000001_131_a.py"));
                var export = new fExport();
                // lCCountAll counts all 22 kits, and the task 131 file is counted under task 13 in
                // lFCount13.
                Assert.Equal("22", Ui.Get<Label>(export, "lCCountAll").Text);
                Assert.Equal("1", Ui.Get<Label>(export, "lFCount13").Text);
                Assert.DoesNotContain(Export(export, dir), t => t.Contains("повторный экспорт"));
                // The name is built from the package's ExamDate and the fixed parts shown; the act
                // PDF takes the same name after "Акт ".
                var name = $"Export_{fMain.MCYPackage.ExamDate}_1234_12_Пакет-1";
                // The .out zip holds the renamed answer file and McyPackage.xml.
                Assert.Equal(new[] { "131_00001001.py", "McyPackage.xml" }, Entries(Path.Combine(dir, name + ".out")).OrderBy(n => n));
                Assert.Equal(2, Pages(Path.Combine(dir, "Акт " + name + ".pdf")));
                string[] seen = null;
                // Exporting again through the main window first warns of a repeat export, and the
                // archive still holds the answer file afterwards.
                Assert.True(ThroughMain(main, open => seen = Export(open, dir)));
                Assert.Contains("повторный экспорт", seen[0]);
                Assert.Contains("Экспорт завершен", seen.Last());
                Assert.Contains("131_00001001.py", Entries(Path.Combine(dir, name + ".out")));
            }
        }

        [Fact]
        public void OfflineCollectorExportsThePackAndTheUsedKits()
        {
            Ui.Package(1, 21);
            using (var main = new fMain())
            {
                var export = new fExport();
                Assert.Equal("1", Ui.Get<Label>(export, "lFCount14").Text);
                // The final message runs the prompt text together with the captions of its two
                // buttons.
                Assert.Equal("Экспорт: Экспорт завершен. Открыть папку с файлами экспорта? OK Отмена", Export(export, dir).Last());
                // In pack mode the name uses today's date as yyyy.MM.dd and "0012", where mode 0
                // gave "12".
                var name = $"Export_{DateTime.Today:yyyy.MM.dd}_1234_0012_Пакет-1";
                var used = fMain.DataPack.Participants[0].GUID;
                // Besides the pack, only the first kit's part file is exported, the one holding a
                // file for task 14.
                Assert.Equal(new[] { $"{fMain.DataPack.GUID}.pack9", $"{used}.part9" }, Entries(Path.Combine(dir, name + ".out")));
                Assert.Equal(2, Pages(Path.Combine(dir, "Акт " + name + ".pdf")));
            }
        }
    }
}
