/*
 * Shows a dialog that sums up a package's sets and answer files, then writes an export archive and
 * a PDF act into the chosen folder. The constructor picks one of two data sources by
 * CommonSettings.StationModuleMode: fMain.MCYPackage tasks in AutomaticSettingUp mode, or
 * fMain.DataPack participants in OfflineCollector mode. The same mode test later steers the file
 * name, the archive contents and the layout of the act. An export runs in a fixed order: build the
 * path, delete an earlier file on a repeat export, raise and save CheckPoint, write the
 * password-protected zip, then draw the act at 20 rows per page. It then offers to open the folder
 * and disposes the form. Counts for the offline act are worked out once at load and kept in fields
 * that the page filler reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ExportToVALNOREN_DALLELIN.Models.Entities;
using LanreNex;
using PartSrvc.Enums;
using PartSrvc.Models.Abstract;
using PartSrvc.Models.Entities;
using ExportToVALNOREN_DALLELIN.Helper;

namespace ExportToVALNOREN_DALLELIN
{
	/// <summary>
	/// Modal export dialog. All the data it reads and changes lives in the static fMain.MCYPackage
	/// and fMain.DataPack objects, not in the form.
	/// </summary>
	public class fExport : Form
	{
		/// <summary>
		/// Participant counts by UseFlag, set only in LoadDataPack. Unused holds flag 1 and Used
		/// holds flag 2. Participants with flag 0 fall into neither count, yet they still count in
		/// the total label.
		/// </summary>
		private int Used;

		private int Unused;

		/// <summary>
		/// Counts of added expanded answers per task: task 13 split into subtypes 131 and 132, then
		/// 14, 15 and 16. Like Used and Unused, they stay 0 in AutomaticSettingUp mode because only
		/// LoadDataPack assigns them. FillActDataPack prints them on every page.
		/// </summary>
		private int An131;

		private int An132;

		private int An14;

		private int An15;

		private int An16;

		private Panel panel1;

		private Button buttonDirectory;

		private Panel panel4;

		private Label lDirectory;

		private FolderBrowserDialog folderBrowserDialog1;

		private Panel panel2;

		private Button buttonCancel;

		private Button buttonExport;

		private Panel panel3;

		private Label lCCountAll;

		private Label label2;

		private Label lCNotUsedCount;

		private Label label5;

		private Label lFCount15;

		private Label label9;

		private Label lFCount14;

		private Label label11;

		private Label lFCountAll;

		private Label label13;

		private Label lCUsedCount;

		private Label label7;

		private Label label14;

		private Label label15;

		private Label lFCount13;

		private Label label17;

		private Label lFCount16;

		private Label label19;

		private IContainer components = null;

		public fExport()
		{
			this.InitializeComponent();
			// Fills the summary labels for the active mode. In any other mode no loader runs, and
			// every count label keeps its designer text "00".
			if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
			{
				this.LoadXml();
			}
			else
			{
				if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
				{
					this.LoadDataPack();
				}
			}
		}

		/// <summary>
		/// Reads the counts straight from the task flags. lCUsedCount counts each task once if it
		/// has at least one file flag set, while lFCountAll adds up the per-flag counts. So a task
		/// with files 131, 14 and 16 adds 1 to the first label and 3 to the second.
		/// </summary>
		private void LoadXml()
		{
			this.lCCountAll.Text = fMain.MCYPackage.Tasks.Count.ToString();
			// Empty tasks and used tasks are counted independently of each other, so these two
			// labels need not add up to the total.
			this.lCNotUsedCount.Text = fMain.MCYPackage.Tasks.Count(x => x.EmptyTask).ToString();
			this.lCUsedCount.Text = fMain.MCYPackage.Tasks.Count(x => x.EnableFile131 || x.EnableFile132 || x.EnableFile14 || x.EnableFile15 || x.EnableFile16).ToString();
			this.lFCountAll.Text = (fMain.MCYPackage.Tasks.Count(x => x.EnableFile131) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile132) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile14) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile15) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile16)).ToString();
			// Task 13 has two file variants, so its label sums the 131 and 132 flags: 2 tasks with
			// 131 and 1 task with 132 show 3.
			this.lFCount13.Text = (fMain.MCYPackage.Tasks.Count(x => x.EnableFile131) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile132)).ToString();
			this.lFCount14.Text = fMain.MCYPackage.Tasks.Count(x => x.EnableFile14).ToString();
			this.lFCount15.Text = fMain.MCYPackage.Tasks.Count(x => x.EnableFile15).ToString();
			this.lFCount16.Text = fMain.MCYPackage.Tasks.Count(x => x.EnableFile16).ToString();
		}

		/// <summary>
		/// Counts from the participants' flags and answers are taken once, when the form is built.
		/// The fields keep them for FillActDataPack, so the act shows the figures as they were when
		/// the dialog opened.
		/// </summary>
		private void LoadDataPack()
		{
			// UseFlag 1 goes to Unused and 2 goes to Used; any other value adds to neither.
			this.Unused = fMain.DataPack.Participants.Count(x => x.UseFlag == 1);
			this.Used = fMain.DataPack.Participants.Count(x => x.UseFlag == 2);
			// Counting the selected lists counts matching answers, one per answer, whatever the
			// lists hold. Only Expanded answers with Added set are counted.
			this.An131 = Enumerable.Count(
				from part in fMain.DataPack.Participants
				from answs in part.Answers
				where answs.AnswerType == EnumCollections.AnswersType.Expanded
				where answs.Added
				where answs.TaskId == 13
				where answs.AnswerSubType == 131
				select answs.ExpandedAnswers);
			this.An132 = Enumerable.Count(
				from part in fMain.DataPack.Participants
				from answs in part.Answers
				where answs.AnswerType == EnumCollections.AnswersType.Expanded
				where answs.Added
				where answs.TaskId == 13
				where answs.AnswerSubType == 132
				select answs.ExpandedAnswers);
			this.An14 = Enumerable.Count(
				from part in fMain.DataPack.Participants
				from answs in part.Answers
				where answs.AnswerType == EnumCollections.AnswersType.Expanded
				where answs.Added
				where answs.TaskId == 14
				select answs.ExpandedAnswers);
			this.An15 = Enumerable.Count(
				from part in fMain.DataPack.Participants
				from answs in part.Answers
				where answs.AnswerType == EnumCollections.AnswersType.Expanded
				where answs.Added
				where answs.TaskId == 15
				select answs.ExpandedAnswers);
			this.An16 = Enumerable.Count(
				from part in fMain.DataPack.Participants
				from answs in part.Answers
				where answs.AnswerType == EnumCollections.AnswersType.Expanded
				where answs.Added
				where answs.TaskId == 16
				select answs.ExpandedAnswers);
			// The total is the raw participant count, so participants with UseFlag 0 appear here
			// but not in the used or unused labels.
			this.lCCountAll.Text = fMain.DataPack.Participants.Count.ToString();
			this.lCNotUsedCount.Text = this.Unused.ToString();
			this.lCUsedCount.Text = this.Used.ToString();
			this.lFCountAll.Text = (this.An131 + this.An132 + this.An14 + this.An15 + this.An16).ToString();
			this.lFCount13.Text = (this.An131 + this.An132).ToString();
			this.lFCount14.Text = this.An14.ToString();
			this.lFCount15.Text = this.An15.ToString();
			this.lFCount16.Text = this.An16.ToString();
		}

		/// <summary>
		/// Builds "&lt;folder&gt;\Export_&lt;date&gt;_&lt;station or
		/// school&gt;_&lt;room&gt;_&lt;package&gt;.out". Mode 1 formats the date as yyyy.MM.dd, and
		/// mode 0 uses ExamDate as stored.
		/// </summary>
		private string GetPath()
		{
			// Both branches share one name pattern. The act PDF takes this file name without its
			// extension, so it lands in the same folder as the archive, named "Акт Export_…pdf".
			return (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp) ? (this.folderBrowserDialog1.SelectedPath + string.Format("\\Export_{0}_{1}_{2}_{3}.out",
			                                                   new object[]
			                                                   {
				                                                   fMain.MCYPackage.ExamDate,
				                                                   fMain.MCYPackage.StationCode,
				                                                   fMain.MCYPackage.AuditoriumName,
				                                                   fMain.MCYPackage.PackageName
			                                                   })) : (this.folderBrowserDialog1.SelectedPath + string.Format("\\Export_{0}_{1}_{2}_{3}.out",
			                                                                                                                 new object[]
			                                                                                                                 {
				                                                                                                                 fMain.DataPack.ExamDate.ToString("yyyy.MM.dd"),
				                                                                                                                 fMain.DataPack.SchoolCode,
				                                                                                                                 fMain.DataPack.AuditoryCode,
				                                                                                                                 fMain.DataPack.PackageName
			                                                                                                                 }));
		}

		private void buttonDirectory_Click(object sender, EventArgs e)
		{
			// The result of ShowDialog is not checked. On Cancel, SelectedPath keeps any earlier
			// choice, so the label changes only when some path is set. The label is for display
			// only; GetPath and the export read SelectedPath.
			this.folderBrowserDialog1.ShowDialog();
			if (this.folderBrowserDialog1.SelectedPath.Length != 0)
			{
				this.lDirectory.Text = this.folderBrowserDialog1.SelectedPath;
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Disposing the form closes the dialog without running any export step.
			base.Dispose();
		}

		private void buttonExport_Click(object sender, EventArgs e)
		{
			// An empty SelectedPath means no folder was ever picked. The default text of
			// lDirectory is never used as a path.
			if (this.folderBrowserDialog1.SelectedPath.Length == 0)
			{
				MessageBox.Show("Укажите директорию для экспорта", "Экспорт", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				// panel2 holds the Export and Cancel buttons, so disabling it stops a second
				// export from starting while this one runs. The line after the try turns the
				// buttons back on after either catch.
				this.panel2.Enabled = false;
				try
				{
					string path = this.GetPath();
					// A value above 0 means this package was exported before. The earlier export file is
					// removed before the new one is written, so the new archive keeps its answer files.
					if (fMain.MCYPackage.CheckPoint > 0)
					{
						MessageBox.Show("Обнаружен повторный экспорт файлов в РЦОИ. Предыдущие экспортные файлы, принадлежавшие текущему комплекту (аудитории), будут автоматически удалены из указанной директории.", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						if (File.Exists(path))
						{
							File.Delete(path);
						}
					}
					// In AutomaticSettingUp mode, local.inp is copied over the target with
					// overwrite on, so the zip below is written to a path that already holds that
					// copy. If local.inp is missing, File.Copy throws FileNotFoundException, and
					// the first catch reports it.
					if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
					{
						File.Copy(Application.StartupPath + "\\data\\local.inp", path, true);
					}
					// CheckPoint is raised and saved before the archive is written, so in
					// AutomaticSettingUp mode the archived McyPackage.xml carries the new value.
					// If a later step throws, the raised value stays saved, and the next export is
					// treated as a repeat.
					fMain.MCYPackage.CheckPoint++;
					XmlProvider xmlProvider = new XmlProvider();
					xmlProvider.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
					fMain.DataPack.ExportTime = DateTime.Now;
					// Encoding.Default, the system ANSI code page, is used for entry names, and
					// UseUnicodeAsNecessary switches to UTF-8 only for names that code page cannot
					// hold. CompressionLevel.None stores files without compression. The password
					// is set before any AddFile call, so it covers every entry added below.
					using (ZipFile zipFile = new ZipFile(path, Encoding.Default))
					{
						zipFile.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
						zipFile.UseUnicodeAsNecessary = true;
						zipFile.CompressionLevel = Ionic.Zlib.CompressionLevel.None;
						if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
						{
							ZipEntry zipEntry = zipFile.AddFile(Application.StartupPath + "\\data\\McyPackage.xml");
							// Setting FileName places the entry at the archive root. Without it,
							// AddFile would record the file's directory path inside the archive.
							zipEntry.FileName = "McyPackage.xml";
						}
						else
						{
							if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
							{
								// In this mode the pack file is named from MCYPackage.PackId,
								// while the part files and their GUIDs come from DataPack.
								string packFileName = string.Format("{0}.pack9", fMain.MCYPackage.PackId);
								ZipEntry packEntry = zipFile.AddFile(Path.Combine(new string[]
								{
									AisDirectories.ApplicationStartupPath,
									AisDirectories.DataPackPath,
									packFileName
								}));
								packEntry.FileName = packFileName;
								foreach (ParticipantOfflineKoge participantOffline in fMain.DataPack.Participants)
								{
									// A part file is added for every participant whose UseFlag is
									// not 0. In LoadDataPack's terms, that means both used (2) and
									// unused (1) participants.
									if (participantOffline.UseFlag != 0)
									{
										string partFileName = string.Format("{0}.part9", participantOffline.GUID);
										ZipEntry partEntry = zipFile.AddFile(Path.Combine(new string[]
										{
											AisDirectories.ApplicationStartupPath,
											AisDirectories.DataPackPath,
											partFileName
										}));
										partEntry.FileName = partFileName;
									}
								}
							}
						}
						// Save writes the archive to the path given to the constructor. The using
						// block then disposes the ZipFile before the act is drawn.
						zipFile.Save();
					}
					// The act is drawn after the archive is saved. So if drawing fails, the
					// archive stays written and CheckPoint stays raised.
					if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
					{
						this.ReportPdfXml(Path.GetFileNameWithoutExtension(path));
					}
					else
					{
						if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
						{
							this.ReportPdfDataPack(Path.GetFileNameWithoutExtension(path));
						}
					}
					// Asks whether to open the export folder. On OK, Process.Start opens the
					// folder in the shell.
					fOpenDirectory fOpenDirectory = new fOpenDirectory();
					fOpenDirectory.ShowDialog();
					if (fOpenDirectory.DialogResult == DialogResult.OK)
					{
						fOpenDirectory.Dispose();
						Process.Start(this.folderBrowserDialog1.SelectedPath);
					}
					else
					{
						if (fOpenDirectory.DialogResult == DialogResult.Cancel)
						{
							fOpenDirectory.Dispose();
						}
					}
					// Closes the dialog after a successful export. When an exception is thrown
					// this line is skipped, so the form stays open for another try.
					base.Dispose();
				}
				catch (FileNotFoundException)
				{
					// Every FileNotFoundException from the steps above lands here with the same
					// message about missing task files, whichever file was absent.
					MessageBox.Show("Отсутствуют загруженные практические задания. Для экспорта необходимо загрузить минимум один файл.", "Экспорт", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				catch (Exception ex)
				{
					// All other exceptions show their message together with a hint about write
					// rights to the folder.
					MessageBox.Show(string.Format("При экспорте возникла ошибка:\r\n\r\n{0}\r\n\r\nВозможно отсутствуют права на запись в указанную директорию. Укажите директорию с полными правами.", ex.Message), "Экспорт", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				// Runs after either catch, so the user can pick another folder and retry.
				this.panel2.Enabled = true;
			}
		}

		/// <summary>
		/// Splits the participants into sheets of 20 and has FillActDataPack draw each sheet as one
		/// PDF page, numbered "sheet n of m".
		/// </summary>
		private void ReportPdfDataPack(string fileName)
		{
			int count = fMain.DataPack.Participants.Count;
			int fullSheets = count / 20;
			int allSheets;
			// allSheets is the count divided by 20, rounded up. 45 participants give 2 full sheets
			// plus a remainder of 5, so 3 sheets; 40 participants give exactly 2.
			if (count % 20 > 0)
			{
				allSheets = fullSheets + 1;
			}
			else
			{
				allSheets = fullSheets;
			}
			// With no participants no page is added, and iTextSharp refuses to close a document
			// without pages. That exception reaches the general catch in buttonExport_Click after
			// the archive is already written.
			// No bottom margin: the rows of a full sheet of 20 end near the page bottom, and with the
			// default 36 pt margin iTextSharp broke the last row onto an extra blank page.
			Document document = new Document(PageSize.A4, 36f, 36f, 36f, 0f);
			// FileMode.Create overwrites an existing act of the same name, so a repeat export
			// replaces the act.
			FileStream stream = new FileStream(this.folderBrowserDialog1.SelectedPath + "\\Акт " + fileName + ".pdf", FileMode.Create);
			try
			{
				PdfWriter pdfWriter = PdfWriter.GetInstance(document, stream);
				document.Open();
				int position = 1;
				// One batch object is reused for every sheet. At each flush it goes to
				// FillActDataPack, and then its list and sheet numbers are cleared for the next
				// sheet.
				TaskBatchDataPack taskBatchDataPack = new TaskBatchDataPack();
				int sheet = 0;
				foreach (ParticipantOfflineKoge item in fMain.DataPack.Participants)
				{
					// position counts from 1. A batch is flushed at every multiple of 20 and at
					// the last item, so 45 participants flush at 20, 40 and 45.
					if (position % 20 == 0 || position == count)
					{
						sheet++;
						taskBatchDataPack.Participants.Add(item);
						// Sheet numbers are set only at flush time. The position == count test
						// flushes the last short batch, so every participant ends up on a page.
						taskBatchDataPack.SheetAll = allSheets;
						taskBatchDataPack.SheetCurrent = sheet;
						this.FillActDataPack(document, taskBatchDataPack);
						taskBatchDataPack.Participants.Clear();
						taskBatchDataPack.SheetAll = 0;
						taskBatchDataPack.SheetCurrent = 0;
					}
					else
					{
						taskBatchDataPack.Participants.Add(item);
					}
					position++;
				}
				// Closing the document writes out the PDF structure; the writer is closed after
				// it.
				document.Close();
				pdfWriter.Close();
			}
			finally
			{
				// The iTextSharp port leaves the stream open on Close, and a repeat export, or one after a
				// failed act, could not overwrite the act.
				stream.Close();
			}
		}

		/// <summary>
		/// Draws one act page: a form image as the background, header values and totals at fixed
		/// positions, then one row per participant in the batch. Units are points. Each paragraph's
		/// IndentationLeft picks its column, and SpacingBefore moves it up or down from the
		/// previous paragraph.
		/// </summary>
		private void FillActDataPack(Document report, TaskBatchDataPack taskBatch)
		{
			report.NewPage();
			// The font and the image are loaded from the data folder again for every page.
			// Identity-H encoding lets the Calibri font show Cyrillic text such as the sheet
			// label.
			BaseFont baseFont = BaseFont.CreateFont(Application.StartupPath + "\\data\\CALIBRI.TTF", "Identity-H", false);
			Font font = new Font(baseFont, 18f);
			// Placed at 0,0, the lower-left corner of the page, and scaled to 24%, the image
			// becomes the background the following text is aligned to.
			Image image = Image.GetInstance(Application.StartupPath + "\\data\\Act.png");
			image.SetAbsolutePosition(0f, 0f);
			image.ScalePercent(24f);
			report.Add(image);
			string phrase = "        ";
			string phrase2 = "      ";
			phrase = fMain.DataPack.SchoolCode.ToString();
			Paragraph sheetParagraph = new Paragraph(new Phrase(string.Format("Лист {0} из {1}",
			                                                                  taskBatch.SheetCurrent,
			                                                                  taskBatch.SheetAll),
			                                                    font));
			sheetParagraph.IndentationLeft = 415f;
			sheetParagraph.SpacingBefore = 25f;
			report.Add(sheetParagraph);
			// This blank paragraph steps down 28 pt to the header row, and the next three
			// paragraphs use -27 to move back up onto that same row. With an 18 pt font,
			// iTextSharp's default leading is 27 pt (one and a half times the size). So -27
			// cancels one line and lets several paragraphs share a line at different indents.
			Paragraph blankParagraph = new Paragraph(new Phrase(phrase2, font));
			blankParagraph.IndentationLeft = 22f;
			blankParagraph.SpacingBefore = 28f;
			report.Add(blankParagraph);
			Paragraph schoolParagraph = new Paragraph(new Phrase(phrase, font));
			schoolParagraph.IndentationLeft = 45f;
			schoolParagraph.SpacingBefore = -27f;
			report.Add(schoolParagraph);
			Paragraph auditoryParagraph = new Paragraph(new Phrase(fMain.DataPack.AuditoryCode, font));
			auditoryParagraph.IndentationLeft = 135f;
			auditoryParagraph.SpacingBefore = -27f;
			report.Add(auditoryParagraph);
			Paragraph packageParagraph = new Paragraph(new Phrase(fMain.DataPack.PackageName, font));
			packageParagraph.IndentationLeft = 222f;
			packageParagraph.SpacingBefore = -27f;
			report.Add(packageParagraph);
			// The totals stack as one column at indent 497. They are package-wide figures from
			// LoadDataPack, so every sheet repeats the same numbers.
			Paragraph usedParagraph = new Paragraph(new Phrase(this.Used.ToString(), font));
			usedParagraph.IndentationLeft = 497f;
			usedParagraph.SpacingBefore = 35f;
			report.Add(usedParagraph);
			Paragraph unusedParagraph = new Paragraph(new Phrase(this.Unused.ToString(), font));
			unusedParagraph.IndentationLeft = 497f;
			unusedParagraph.SpacingBefore = 3f;
			report.Add(unusedParagraph);
			Paragraph files131Paragraph = new Paragraph(new Phrase(this.An131.ToString(), font));
			files131Paragraph.IndentationLeft = 497f;
			files131Paragraph.SpacingBefore = 1f;
			report.Add(files131Paragraph);
			Paragraph files132Paragraph = new Paragraph(new Phrase(this.An132.ToString(), font));
			files132Paragraph.IndentationLeft = 497f;
			files132Paragraph.SpacingBefore = 2f;
			report.Add(files132Paragraph);
			Paragraph files14Paragraph = new Paragraph(new Phrase(this.An14.ToString(), font));
			files14Paragraph.IndentationLeft = 497f;
			files14Paragraph.SpacingBefore = 2f;
			report.Add(files14Paragraph);
			Paragraph files15Paragraph = new Paragraph(new Phrase(this.An15.ToString(), font));
			files15Paragraph.IndentationLeft = 497f;
			files15Paragraph.SpacingBefore = 2f;
			report.Add(files15Paragraph);
			Paragraph files16Paragraph = new Paragraph(new Phrase(this.An16.ToString(), font));
			files16Paragraph.IndentationLeft = 497f;
			files16Paragraph.SpacingBefore = 2f;
			report.Add(files16Paragraph);
			Paragraph filesAllParagraph = new Paragraph(new Phrase((this.An131 + this.An132 + this.An14 + this.An15 + this.An16).ToString(), font));
			filesAllParagraph.IndentationLeft = 497f;
			filesAllParagraph.SpacingBefore = 2f;
			report.Add(filesAllParagraph);
			int row = 0;
			foreach (ParticipantOfflineKoge participantOffline in taskBatch.Participants)
			{
				Paragraph barcodeParagraph = new Paragraph(new Phrase(participantOffline.KimBarcode, font));
				// V marks a used set (UseFlag 2); any other flag leaves the cell blank.
				Paragraph usedMarkParagraph = new Paragraph(new Phrase((participantOffline.UseFlag == 2) ? "V" : " ", font));
				Paragraph mark131Paragraph = new Paragraph(new Phrase(" ", font));
				Paragraph mark132Paragraph = new Paragraph(new Phrase(" ", font));
				Paragraph mark14Paragraph = new Paragraph(new Phrase(" ", font));
				Paragraph mark15Paragraph = new Paragraph(new Phrase(" ", font));
				Paragraph mark16Paragraph = new Paragraph(new Phrase(" ", font));
				// First throws InvalidOperationException if a participant has no answer for the
				// task, and that exception reaches the general catch in buttonExport_Click. Unlike
				// the counts in LoadDataPack, these marks check only Added, not the answer type.
				AnswerKoge answer13 = participantOffline.Answers.First(x => x.TaskId == 13);
				if (answer13.Added)
				{
					// Task 13 fills at most one of its two columns, by subtype 131 or 132. Any
					// other subtype leaves both columns blank.
					if (answer13.AnswerSubType == 131)
					{
						mark131Paragraph = new Paragraph(new Phrase("X", font));
					}
					else
					{
						if (answer13.AnswerSubType == 132)
						{
							mark132Paragraph = new Paragraph(new Phrase("X", font));
						}
					}
				}
				AnswerKoge answer14 = participantOffline.Answers.First(x => x.TaskId == 14);
				if (answer14.Added)
				{
					mark14Paragraph = new Paragraph(new Phrase("X", font));
				}
				AnswerKoge answer15 = participantOffline.Answers.First(x => x.TaskId == 15);
				if (answer15.Added)
				{
					mark15Paragraph = new Paragraph(new Phrase("X", font));
				}
				AnswerKoge answer16 = participantOffline.Answers.First(x => x.TaskId == 16);
				if (answer16.Added)
				{
					mark16Paragraph = new Paragraph(new Phrase("X", font));
				}
				barcodeParagraph.IndentationLeft = 2f;
				usedMarkParagraph.IndentationLeft = 147f;
				mark131Paragraph.IndentationLeft = 190f;
				mark132Paragraph.IndentationLeft = 226f;
				mark14Paragraph.IndentationLeft = 262f;
				mark15Paragraph.IndentationLeft = 298f;
				mark16Paragraph.IndentationLeft = 334f;
				// The first row moves up 230 pt from the last total into the table area. Each
				// later barcode adds 1.83 pt after a full line, so rows step down 27 + 1.83 =
				// 28.83 pt. Every mark uses -27 to stay on its barcode's line.
				if (row == 0)
				{
					barcodeParagraph.SpacingBefore = -230f;
					usedMarkParagraph.SpacingBefore = -27f;
					mark131Paragraph.SpacingBefore = -27f;
					mark132Paragraph.SpacingBefore = -27f;
					mark14Paragraph.SpacingBefore = -27f;
					mark15Paragraph.SpacingBefore = -27f;
					mark16Paragraph.SpacingBefore = -27f;
				}
				else
				{
					barcodeParagraph.SpacingBefore = 1.83f;
					usedMarkParagraph.SpacingBefore = -27f;
					mark131Paragraph.SpacingBefore = -27f;
					mark132Paragraph.SpacingBefore = -27f;
					mark14Paragraph.SpacingBefore = -27f;
					mark15Paragraph.SpacingBefore = -27f;
					mark16Paragraph.SpacingBefore = -27f;
				}
				report.Add(barcodeParagraph);
				report.Add(usedMarkParagraph);
				report.Add(mark131Paragraph);
				report.Add(mark132Paragraph);
				report.Add(mark14Paragraph);
				report.Add(mark15Paragraph);
				report.Add(mark16Paragraph);
				row++;
			}
		}

		/// <summary>
		/// Uses the same sheet logic as ReportPdfDataPack, applied to MCYPackage tasks and drawn by
		/// FillActXml. With no tasks, no page is added, and closing the document throws into the
		/// general catch in buttonExport_Click.
		/// </summary>
		private void ReportPdfXml(string fileName)
		{
			int count = fMain.MCYPackage.Tasks.Count;
			int fullSheets = count / 20;
			int allSheets;
			if (count % 20 > 0)
			{
				allSheets = fullSheets + 1;
			}
			else
			{
				allSheets = fullSheets;
			}
			// No bottom margin: the rows of a full sheet of 20 end near the page bottom, and with the
			// default 36 pt margin iTextSharp broke the last row onto an extra blank page.
			Document document = new Document(PageSize.A4, 36f, 36f, 36f, 0f);
			FileStream stream = new FileStream(this.folderBrowserDialog1.SelectedPath + "\\Акт " + fileName + ".pdf", FileMode.Create);
			try
			{
				PdfWriter pdfWriter = PdfWriter.GetInstance(document, stream);
				document.Open();
				int position = 1;
				TaskBatchXml taskBatchXml = new TaskBatchXml();
				int sheet = 0;
				foreach (XmlTask item in fMain.MCYPackage.Tasks)
				{
					// Flushes at every 20th task and at the last one. With exactly 20 tasks, both
					// tests hit at position 20, so there is a single flush.
					if (position % 20 == 0 || position == count)
					{
						sheet++;
						taskBatchXml.Tasks.Add(item);
						taskBatchXml.SheetAll = allSheets;
						taskBatchXml.SheetCurrent = sheet;
						this.FillActXml(document, taskBatchXml);
						taskBatchXml.Tasks.Clear();
						taskBatchXml.SheetAll = 0;
						taskBatchXml.SheetCurrent = 0;
					}
					else
					{
						taskBatchXml.Tasks.Add(item);
					}
					position++;
				}
				document.Close();
				pdfWriter.Close();
			}
			finally
			{
				// The iTextSharp port leaves the stream open on Close, and a repeat export, or one after a
				// failed act, could not overwrite the act.
				stream.Close();
			}
		}

		/// <summary>
		/// Lays out one page the same way as FillActDataPack, but from the task flags. There is no
		/// used column, and the header and total columns sit at other indents (95, 183 and 270, and
		/// 492 for the totals).
		/// </summary>
		private void FillActXml(Document report, TaskBatchXml taskBatch)
		{
			report.NewPage();
			BaseFont baseFont = BaseFont.CreateFont(Application.StartupPath + "\\data\\CALIBRI.TTF", "Identity-H", false);
			Font font = new Font(baseFont, 18f);
			Image image = Image.GetInstance(Application.StartupPath + "\\data\\Act.png");
			image.SetAbsolutePosition(0f, 0f);
			image.ScalePercent(24f);
			report.Add(image);
			string phrase = "        ";
			string phrase2 = "      ";
			phrase = fMain.MCYPackage.StationCode;
			Paragraph sheetParagraph = new Paragraph(new Phrase(string.Format("Лист {0} из {1}",
			                                                                  taskBatch.SheetCurrent,
			                                                                  taskBatch.SheetAll),
			                                                    font));
			sheetParagraph.IndentationLeft = 415f;
			sheetParagraph.SpacingBefore = 25f;
			report.Add(sheetParagraph);
			Paragraph blankParagraph = new Paragraph(new Phrase(phrase2, font));
			blankParagraph.IndentationLeft = 22f;
			blankParagraph.SpacingBefore = 28f;
			report.Add(blankParagraph);
			Paragraph stationParagraph = new Paragraph(new Phrase(phrase, font));
			stationParagraph.IndentationLeft = 95f;
			stationParagraph.SpacingBefore = -27f;
			report.Add(stationParagraph);
			Paragraph auditoriumParagraph = new Paragraph(new Phrase(fMain.MCYPackage.AuditoriumName, font));
			auditoriumParagraph.IndentationLeft = 183f;
			auditoriumParagraph.SpacingBefore = -27f;
			report.Add(auditoriumParagraph);
			Paragraph packageParagraph = new Paragraph(new Phrase(fMain.MCYPackage.PackageName, font));
			packageParagraph.IndentationLeft = 270f;
			packageParagraph.SpacingBefore = -27f;
			report.Add(packageParagraph);
			// The totals are recounted from the whole task list on every page, not from the batch,
			// so each sheet shows package-wide numbers.
			Paragraph files131Paragraph = new Paragraph(new Phrase(fMain.MCYPackage.Tasks.Count(x => x.EnableFile131).ToString(), font));
			files131Paragraph.IndentationLeft = 492f;
			files131Paragraph.SpacingBefore = 35f;
			report.Add(files131Paragraph);
			Paragraph files132Paragraph = new Paragraph(new Phrase(fMain.MCYPackage.Tasks.Count(x => x.EnableFile132).ToString(), font));
			files132Paragraph.IndentationLeft = 492f;
			files132Paragraph.SpacingBefore = 3f;
			report.Add(files132Paragraph);
			Paragraph files14Paragraph = new Paragraph(new Phrase(fMain.MCYPackage.Tasks.Count(x => x.EnableFile14).ToString(), font));
			files14Paragraph.IndentationLeft = 492f;
			files14Paragraph.SpacingBefore = 1f;
			report.Add(files14Paragraph);
			Paragraph files15Paragraph = new Paragraph(new Phrase(fMain.MCYPackage.Tasks.Count(x => x.EnableFile15).ToString(), font));
			files15Paragraph.IndentationLeft = 492f;
			files15Paragraph.SpacingBefore = 2f;
			report.Add(files15Paragraph);
			Paragraph files16Paragraph = new Paragraph(new Phrase(fMain.MCYPackage.Tasks.Count(x => x.EnableFile16).ToString(), font));
			files16Paragraph.IndentationLeft = 492f;
			files16Paragraph.SpacingBefore = 2f;
			report.Add(files16Paragraph);
			Paragraph filesAllParagraph = new Paragraph(new Phrase((fMain.MCYPackage.Tasks.Count(x => x.EnableFile131) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile132) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile14) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile15) + fMain.MCYPackage.Tasks.Count(x => x.EnableFile16)).ToString(), font));
			filesAllParagraph.IndentationLeft = 492f;
			filesAllParagraph.SpacingBefore = 2f;
			report.Add(filesAllParagraph);
			int row = 0;
			foreach (IXmlTask iXmlTask in taskBatch.Tasks)
			{
				// Each task's five flags map directly to X or blank. Row spacing matches
				// FillActDataPack, except that the first row moves up 172 pt instead of 230.
				Paragraph barcodeParagraph = new Paragraph(new Phrase(iXmlTask.BarcodeAB, font));
				Paragraph mark131Paragraph = new Paragraph(new Phrase(iXmlTask.EnableFile131 ? "X" : " ", font));
				Paragraph mark132Paragraph = new Paragraph(new Phrase(iXmlTask.EnableFile132 ? "X" : " ", font));
				Paragraph mark14Paragraph = new Paragraph(new Phrase(iXmlTask.EnableFile14 ? "X" : " ", font));
				Paragraph mark15Paragraph = new Paragraph(new Phrase(iXmlTask.EnableFile15 ? "X" : " ", font));
				Paragraph mark16Paragraph = new Paragraph(new Phrase(iXmlTask.EnableFile16 ? "X" : " ", font));
				barcodeParagraph.IndentationLeft = 15f;
				mark131Paragraph.IndentationLeft = 161f;
				mark132Paragraph.IndentationLeft = 196f;
				mark14Paragraph.IndentationLeft = 234f;
				mark15Paragraph.IndentationLeft = 269f;
				mark16Paragraph.IndentationLeft = 305f;
				if (row == 0)
				{
					barcodeParagraph.SpacingBefore = -172f;
					mark131Paragraph.SpacingBefore = -27f;
					mark132Paragraph.SpacingBefore = -27f;
					mark14Paragraph.SpacingBefore = -27f;
					mark15Paragraph.SpacingBefore = -27f;
					mark16Paragraph.SpacingBefore = -27f;
				}
				else
				{
					barcodeParagraph.SpacingBefore = 1.83f;
					mark131Paragraph.SpacingBefore = -27f;
					mark132Paragraph.SpacingBefore = -27f;
					mark14Paragraph.SpacingBefore = -27f;
					mark15Paragraph.SpacingBefore = -27f;
					mark16Paragraph.SpacingBefore = -27f;
				}
				report.Add(barcodeParagraph);
				report.Add(mark131Paragraph);
				report.Add(mark132Paragraph);
				report.Add(mark14Paragraph);
				report.Add(mark15Paragraph);
				report.Add(mark16Paragraph);
				row++;
			}
		}

		/// <summary>
		/// Disposes the designer components before the base form. buttonCancel_Click and a finished
		/// export reach this method through base.Dispose().
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the folder bar docked at the top, the Export and Cancel bar docked at
		/// the bottom, and the counts panel filling the rest. WinForms docks controls from the last
		/// one added, so adding panel3 first makes the two bars take their space before it fills
		/// what remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.buttonDirectory = new Button();
			this.panel4 = new Panel();
			this.lDirectory = new Label();
			this.folderBrowserDialog1 = new FolderBrowserDialog();
			this.panel2 = new Panel();
			this.buttonCancel = new Button();
			this.buttonExport = new Button();
			this.panel3 = new Panel();
			this.lFCount13 = new Label();
			this.label17 = new Label();
			this.label14 = new Label();
			this.label15 = new Label();
			this.lFCount15 = new Label();
			this.label9 = new Label();
			this.lFCount14 = new Label();
			this.label11 = new Label();
			this.lFCountAll = new Label();
			this.label13 = new Label();
			this.lCUsedCount = new Label();
			this.label7 = new Label();
			this.lCNotUsedCount = new Label();
			this.label5 = new Label();
			this.lCCountAll = new Label();
			this.label2 = new Label();
			this.lFCount16 = new Label();
			this.label19 = new Label();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			base.SuspendLayout();
			this.panel1.Controls.Add(this.buttonDirectory);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(584, 48);
			this.panel1.TabIndex = 10;
			this.buttonDirectory.Cursor = Cursors.Hand;
			this.buttonDirectory.Location = new System.Drawing.Point(4, 12);
			this.buttonDirectory.Margin = new Padding(2);
			this.buttonDirectory.Name = "buttonDirectory";
			this.buttonDirectory.Size = new System.Drawing.Size(81, 22);
			this.buttonDirectory.TabIndex = 0;
			this.buttonDirectory.Text = "Директория";
			this.buttonDirectory.UseVisualStyleBackColor = true;
			this.buttonDirectory.Click += this.buttonDirectory_Click;
			this.panel4.AutoScroll = true;
			this.panel4.BorderStyle = BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.lDirectory);
			this.panel4.Location = new System.Drawing.Point(88, 4);
			this.panel4.Margin = new Padding(2);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(494, 41);
			this.panel4.TabIndex = 2;
			this.lDirectory.AutoSize = true;
			this.lDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.lDirectory.Location = new System.Drawing.Point(2, 3);
			this.lDirectory.Margin = new Padding(2, 0, 2, 0);
			this.lDirectory.Name = "lDirectory";
			this.lDirectory.Size = new System.Drawing.Size(20, 17);
			this.lDirectory.TabIndex = 1;
			this.lDirectory.Text = ".\\\\";
			this.panel2.Controls.Add(this.buttonCancel);
			this.panel2.Controls.Add(this.buttonExport);
			this.panel2.Dock = DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 183);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(584, 48);
			this.panel2.TabIndex = 11;
			this.buttonCancel.Cursor = Cursors.Hand;
			this.buttonCancel.Location = new System.Drawing.Point(147, 13);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Отмена";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += this.buttonCancel_Click;
			this.buttonExport.Cursor = Cursors.Hand;
			this.buttonExport.Location = new System.Drawing.Point(35, 12);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(75, 23);
			this.buttonExport.TabIndex = 0;
			this.buttonExport.Text = "Экспорт";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += this.buttonExport_Click;
			this.panel3.BorderStyle = BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.lFCount16);
			this.panel3.Controls.Add(this.label19);
			this.panel3.Controls.Add(this.lFCount13);
			this.panel3.Controls.Add(this.label17);
			this.panel3.Controls.Add(this.label14);
			this.panel3.Controls.Add(this.label15);
			this.panel3.Controls.Add(this.lFCount15);
			this.panel3.Controls.Add(this.label9);
			this.panel3.Controls.Add(this.lFCount14);
			this.panel3.Controls.Add(this.label11);
			this.panel3.Controls.Add(this.lFCountAll);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Controls.Add(this.lCUsedCount);
			this.panel3.Controls.Add(this.label7);
			this.panel3.Controls.Add(this.lCNotUsedCount);
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.lCCountAll);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 48);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(584, 135);
			this.panel3.TabIndex = 12;
			this.lFCount13.AutoSize = true;
			this.lFCount13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lFCount13.ForeColor = System.Drawing.Color.DarkGreen;
			this.lFCount13.Location = new System.Drawing.Point(534, 37);
			this.lFCount13.Name = "lFCount13";
			this.lFCount13.Size = new System.Drawing.Size(24, 16);
			this.lFCount13.TabIndex = 15;
			this.lFCount13.Text = "00";
			this.label17.AutoSize = true;
			this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label17.Location = new System.Drawing.Point(340, 37);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(144, 16);
			this.label17.TabIndex = 14;
			this.label17.Text = "Из них заданий №13:";
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.label14.ForeColor = System.Drawing.Color.Red;
			this.label14.Location = new System.Drawing.Point(283, 81);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(24, 16);
			this.label14.TabIndex = 13;
			this.label14.Text = "00";
			this.label14.Visible = false;
			this.label15.AutoSize = true;
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label15.Location = new System.Drawing.Point(11, 81);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(238, 16);
			this.label15.TabIndex = 12;
			this.label15.Text = "Из них без изменений комплектов:";
			this.label15.Visible = false;
			this.lFCount15.AutoSize = true;
			this.lFCount15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lFCount15.ForeColor = System.Drawing.Color.DarkGreen;
			this.lFCount15.Location = new System.Drawing.Point(534, 82);
			this.lFCount15.Name = "lFCount15";
			this.lFCount15.Size = new System.Drawing.Size(24, 16);
			this.lFCount15.TabIndex = 11;
			this.lFCount15.Text = "00";
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label9.Location = new System.Drawing.Point(340, 82);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(144, 16);
			this.label9.TabIndex = 10;
			this.label9.Text = "Из них заданий №15:";
			this.lFCount14.AutoSize = true;
			this.lFCount14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lFCount14.ForeColor = System.Drawing.Color.DarkGreen;
			this.lFCount14.Location = new System.Drawing.Point(534, 60);
			this.lFCount14.Name = "lFCount14";
			this.lFCount14.Size = new System.Drawing.Size(24, 16);
			this.lFCount14.TabIndex = 9;
			this.lFCount14.Text = "00";
			this.label11.AutoSize = true;
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label11.Location = new System.Drawing.Point(340, 60);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(144, 16);
			this.label11.TabIndex = 8;
			this.label11.Text = "Из них заданий №14:";
			this.lFCountAll.AutoSize = true;
			this.lFCountAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lFCountAll.ForeColor = System.Drawing.Color.MidnightBlue;
			this.lFCountAll.Location = new System.Drawing.Point(534, 16);
			this.lFCountAll.Name = "lFCountAll";
			this.lFCountAll.Size = new System.Drawing.Size(24, 16);
			this.lFCountAll.TabIndex = 7;
			this.lFCountAll.Text = "00";
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label13.Location = new System.Drawing.Point(340, 16);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(183, 16);
			this.label13.TabIndex = 6;
			this.label13.Text = "Количество файлов всего:";
			this.lCUsedCount.AutoSize = true;
			this.lCUsedCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lCUsedCount.ForeColor = System.Drawing.Color.DarkGreen;
			this.lCUsedCount.Location = new System.Drawing.Point(283, 59);
			this.lCUsedCount.Name = "lCUsedCount";
			this.lCUsedCount.Size = new System.Drawing.Size(24, 16);
			this.lCUsedCount.TabIndex = 5;
			this.lCUsedCount.Text = "00";
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label7.Location = new System.Drawing.Point(11, 59);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(247, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "Из них использованных комплектов:";
			this.lCNotUsedCount.AutoSize = true;
			this.lCNotUsedCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lCNotUsedCount.ForeColor = System.Drawing.Color.DarkGreen;
			this.lCNotUsedCount.Location = new System.Drawing.Point(283, 37);
			this.lCNotUsedCount.Name = "lCNotUsedCount";
			this.lCNotUsedCount.Size = new System.Drawing.Size(24, 16);
			this.lCNotUsedCount.TabIndex = 3;
			this.lCNotUsedCount.Text = "00";
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label5.Location = new System.Drawing.Point(11, 37);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(263, 16);
			this.label5.TabIndex = 2;
			this.label5.Text = "Из них неиспользованных комплектов:";
			this.lCCountAll.AutoSize = true;
			this.lCCountAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lCCountAll.ForeColor = System.Drawing.Color.MidnightBlue;
			this.lCCountAll.Location = new System.Drawing.Point(283, 16);
			this.lCCountAll.Name = "lCCountAll";
			this.lCCountAll.Size = new System.Drawing.Size(24, 16);
			this.lCCountAll.TabIndex = 1;
			this.lCCountAll.Text = "00";
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label2.Location = new System.Drawing.Point(11, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(210, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Количество комплектов всего:";
			this.lFCount16.AutoSize = true;
			this.lFCount16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.lFCount16.ForeColor = System.Drawing.Color.DarkGreen;
			this.lFCount16.Location = new System.Drawing.Point(534, 104);
			this.lFCount16.Name = "lFCount16";
			this.lFCount16.Size = new System.Drawing.Size(24, 16);
			this.lFCount16.TabIndex = 17;
			this.lFCount16.Text = "00";
			this.label19.AutoSize = true;
			this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label19.Location = new System.Drawing.Point(340, 104);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(144, 16);
			this.label19.TabIndex = 16;
			this.label19.Text = "Из них заданий №16:";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(584, 231);
			base.Controls.Add(this.panel3);
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.panel1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "fExport";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Экспорт";
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
