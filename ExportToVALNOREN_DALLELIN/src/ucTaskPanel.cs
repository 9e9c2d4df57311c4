/*
 * Runs one row of the main window for a single answer set. The operator can attach answer files to
 * task 13 (as variant 13.1 or 13.2) and to tasks 14, 15 and 16, record a refusal, mark the set
 * unused or restore it, and delete it. CommonSettings.StationModuleMode decides both where data is
 * stored and what the control's Tag is cast to: an XmlTask under AutomaticSettingUp and a
 * ParticipantOfflineKoge under OfflineCollector. The first mode writes files into the zip
 * data\local.inp and saves fMain.MCYPackage to data\McyPackage.xml. The second rewrites the set's
 * .part9 file and fMain.DataPack's .pack9 file. Tag must be set before LoadDataXml or
 * LoadDataDataPack paints the row.
 */
using Ionic.Zip;
using PartSrvc.Enums;
using PartSrvc.Models.Entities;
using PartSrvc.Provider;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExportToVALNOREN_DALLELIN.Helper;
using LanreNex;

namespace ExportToVALNOREN_DALLELIN
{
    public partial class ucTaskPanel : UserControl
    {
        /// <summary>
        /// Set name passed to the constructor; it is copied into labelTaskName there.
        /// </summary>
        private string TaskName;
        /// <summary>
        /// Owning form. Handlers call its ChangeEnablePanel(false) before writing and
        /// ChangeEnablePanel(true) after, call RefreshStatistic after every change, and the delete
        /// paths remove this panel from its TaskPanels list.
        /// </summary>
        private fMain MainForm;
        /// <summary>
        /// Retry counter for AddToArchive. It is static, so it is shared by every panel instance. A
        /// value of 0 means a first attempt and 1 means a retry is running. Both a successful add
        /// and a reported failure put it back to 0.
        /// </summary>
        private static int TryCount;

        /// <summary>
        /// The count argument is the row's position in the list. It becomes the group title and
        /// picks the background colour. The constructor does not read Tag; the owner sets Tag
        /// afterwards and then calls LoadDataXml or LoadDataDataPack.
        /// </summary>
        public ucTaskPanel(string name, int count, fMain mainForm)
        {
            // Must run first, because it creates groupBox1, labelTaskName and the other controls
            // used below; touching them earlier would throw NullReferenceException.
            InitializeComponent();
            MainForm = mainForm;
            TaskName = name;

            // The title shows the row number, and Recount rewrites it when rows are removed.
            groupBox1.Text = count.ToString();
            labelTaskName.Text = TaskName;
            // Rows alternate colours by parity. For example, count 4 gives Gainsboro and count 5
            // gives WhiteSmoke, so neighbouring rows differ.
            if (count % 2 == 0)
            {
                groupBox1.BackColor = Color.Gainsboro;
                // The control's own BackColor is set too, because EnableEmpty copies
                // this.BackColor back into groupBox1 when a set marked unused is restored.
                this.BackColor = Color.Gainsboro;
            }
            else
            {
                groupBox1.BackColor = Color.WhiteSmoke;
                this.BackColor = Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Changes only the title number. The parity colour chosen in the constructor stays as it
        /// was.
        /// </summary>
        public void Recount(int count)
        {
            // Called by the main form, presumably from RecountTaskPanel, after a row is deleted so
            // the numbering closes up.
            groupBox1.Text = count.ToString();
        }

        /// <summary>
        /// Paints the row from the XmlTask in Tag. The order matters. EmptyTask first runs
        /// DisableEmpty or EnableEmpty, which resets every panel and button. Then the refusal flags
        /// paint tasks pink, and after that the EnableFile flags paint them green. If a refusal
        /// flag and an enable flag were both true for one task, the green state would win because
        /// it is applied later.
        /// </summary>
        public void LoadDataXml()
        {
            // If Tag is not an XmlTask, the as-cast yields null and this access throws
            // NullReferenceException.
            if ((this.Tag as XmlTask).EmptyTask)
            {
                // DisableEmpty writes "-" into every box, but the blocks below still run.
                // KimRefuseXml clears every flag when it marks a set empty, so for such a set
                // those blocks normally leave the "-" state alone.
                DisableEmpty();
            }
            else
            {
                EnableEmpty();
            }

            //Проверка статуса файлов
            if ((this.Tag as XmlTask).failureFile13)
            {
                // Tasks 13.1 and 13.2 share the single failureFile13 flag, so both halves are
                // painted as refused together.
                panel131.BackColor = Color.LightPink;
                textBox131.Text = "Участник отказался";
                panel132.BackColor = Color.LightPink;
                textBox132.Text = "Участник отказался";
                textBox131.BackColor = Color.LightPink;
                textBox132.BackColor = Color.LightPink;
                // After a refusal the load buttons stay enabled so a file can still replace the
                // refusal, and the refuse button is disabled because the refusal is already
                // recorded.
                button131Load.Enabled = true;
                button132Load.Enabled = true;
                button13Refused.Enabled = false;
            }

            if ((this.Tag as XmlTask).failureFile14)
            {
                panel14.BackColor = Color.LightPink;
                textBox14.Text = "Участник отказался";
                textBox14.BackColor = Color.LightPink;
                button14Load.Enabled = true;
                button14Refused.Enabled = false;
            }

            if ((this.Tag as XmlTask).failureFile15)
            {
                panel15.BackColor = Color.LightPink;
                textBox15.Text = "Участник отказался";
                textBox15.BackColor = Color.LightPink;
                button15Load.Enabled = true;
                button15Refused.Enabled = false;
            }

            if ((this.Tag as XmlTask).failureFile16)
            {
                panel16.BackColor = Color.LightPink;
                textBox16.Text = "Участник отказался";
                textBox16.BackColor = Color.LightPink;
                button16Load.Enabled = true;
                button16Refused.Enabled = false;
            }

            // A 13.1 file turns both halves green and disables both load buttons, because task 13
            // holds one file in either variant. FileOld13 keeps the file's original name,
            // whichever variant was used.
            if ((this.Tag as XmlTask).EnableFile131)
            {
                panel131.BackColor = Color.LightGreen;
                panel132.BackColor = Color.LightGreen;
                textBox131.Text = (this.Tag as XmlTask).FileOld13;
                textBox131.BackColor = Color.LightGreen;
                textBox132.BackColor = Color.LightGreen;
                button131Load.Enabled = false;
                button132Load.Enabled = false;
                button13Refused.Enabled = true;
            }

            // Same as the 13.1 case, except that the shared FileOld13 name is shown in the 13.2
            // box instead.
            if ((this.Tag as XmlTask).EnableFile132)
            {
                panel131.BackColor = Color.LightGreen;
                panel132.BackColor = Color.LightGreen;
                textBox132.Text = (this.Tag as XmlTask).FileOld13;
                textBox132.BackColor = Color.LightGreen;
                textBox131.BackColor = Color.LightGreen;
                button131Load.Enabled = false;
                button132Load.Enabled = false;
                button13Refused.Enabled = true;
            }

            // A loaded task-14 file shows its original name from FileOld14. Loading is blocked
            // until a refusal frees the slot again.
            if ((this.Tag as XmlTask).EnableFile14)
            {
                panel14.BackColor = Color.LightGreen;
                textBox14.BackColor = Color.LightGreen;
                textBox14.Text = (this.Tag as XmlTask).FileOld14;
                button14Load.Enabled = false;
                button14Refused.Enabled = true;
            }

            if ((this.Tag as XmlTask).EnableFile15)
            {
                panel15.BackColor = Color.LightGreen;
                textBox15.BackColor = Color.LightGreen;
                textBox15.Text = (this.Tag as XmlTask).FileOld15;
                button15Load.Enabled = false;
                button15Refused.Enabled = true;
            }

            if ((this.Tag as XmlTask).EnableFile16)
            {
                panel16.BackColor = Color.LightGreen;
                textBox16.BackColor = Color.LightGreen;
                textBox16.Text = (this.Tag as XmlTask).FileOld16;
                button16Load.Enabled = false;
                button16Refused.Enabled = true;
            }

            // The delete icon starts hidden and disabled from the designer, so only sets flagged
            // Added ever expose it.
            if ((this.Tag as XmlTask).Added)
            {
                pictureBoxDelete.Enabled = true;
                pictureBoxDelete.Visible = true;
            }
        }

        /// <summary>
        /// Paints the row from the ParticipantOfflineKoge in Tag. For each task it looks up the
        /// answer with First by TaskId, which throws InvalidOperationException if the set has no
        /// answer for task 13, 14, 15 or 16. Unlike the XML version, Refused and Added are handled
        /// as alternatives, so a refused answer is never painted green.
        /// </summary>
        public void LoadDataDataPack()
        {
            var Kim = this.Tag as ParticipantOfflineKoge;

            // UseFlag 1 is the value KimRefuseDataPack writes to mark a set unused. The same
            // method writes 0 on restore, and AddExpandedAnswer and RefusedExpandedAnswer write 2.
            if (Kim.UseFlag == 1)
            {
                //Если был отмечен комплект, как неиспользованный
                DisableEmpty();
            }
            else
            {
                EnableEmpty();
            }

            //Здесь заполняем данные о файлах для комплекта KGE
            #region Задание №13
            var answer13 = Kim.Answers.First(x => x.TaskId == 13);

            if (answer13.Refused)
            {
                panel131.BackColor = Color.LightPink;
                textBox131.Text = "Участник отказался";
                panel132.BackColor = Color.LightPink;
                textBox132.Text = "Участник отказался";
                textBox131.BackColor = Color.LightPink;
                textBox132.BackColor = Color.LightPink;
                button131Load.Enabled = true;
                button132Load.Enabled = true;
                button13Refused.Enabled = false;
            }
            else
            {
                // If the answer is added but AnswerSubType is neither 131 nor 132, the task keeps
                // the state left by EnableEmpty.
                if (answer13.Added)
                {
                    // AnswerSubType records which variant was loaded; AddExpandedAnswer stores 131
                    // or 132 here for task 13.
                    if (answer13.AnswerSubType == 131)
                    {
                        panel131.BackColor = Color.LightGreen;
                        panel132.BackColor = Color.LightGreen;
                        // FullName holds the original file name that AddExpandedAnswer copied from
                        // FileInfo.Name. First throws if an added answer has no ExpandedAnswers
                        // entry.
                        textBox131.Text = answer13.ExpandedAnswers.First().FullName;
                        textBox131.BackColor = Color.LightGreen;
                        textBox132.BackColor = Color.LightGreen;
                        button131Load.Enabled = false;
                        button132Load.Enabled = false;
                        button13Refused.Enabled = true;
                    }
                    else if (answer13.AnswerSubType == 132)
                    {
                        panel131.BackColor = Color.LightGreen;
                        panel132.BackColor = Color.LightGreen;
                        textBox132.Text = answer13.ExpandedAnswers.First().FullName;
                        textBox132.BackColor = Color.LightGreen;
                        textBox131.BackColor = Color.LightGreen;
                        button131Load.Enabled = false;
                        button132Load.Enabled = false;
                        button13Refused.Enabled = true;
                    }
                }
            }
            #endregion

            #region Задание №14
            // Tasks 14 to 16 follow the task-13 pattern with a single file box and no variant
            // check.
            var answer14 = Kim.Answers.First(x => x.TaskId == 14);

            if (answer14.Refused)
            {
                panel14.BackColor = Color.LightPink;
                textBox14.Text = "Участник отказался";
                textBox14.BackColor = Color.LightPink;
                button14Load.Enabled = true;
                button14Refused.Enabled = false;
            }
            else
            {
                if (answer14.Added)
                {
                    panel14.BackColor = Color.LightGreen;
                    textBox14.BackColor = Color.LightGreen;
                    // The name comes from the first attachment; AddExpandedAnswer keeps at most
                    // one attachment per answer.
                    textBox14.Text = answer14.ExpandedAnswers.First().FullName;
                    button14Load.Enabled = false;
                    button14Refused.Enabled = true;
                }
            }
            #endregion

            #region Задание №15
            var answer15 = Kim.Answers.First(x => x.TaskId == 15);

            if (answer15.Refused)
            {
                panel15.BackColor = Color.LightPink;
                textBox15.Text = "Участник отказался";
                textBox15.BackColor = Color.LightPink;
                button15Load.Enabled = true;
                button15Refused.Enabled = false;
            }
            else
            {
                if (answer15.Added)
                {
                    panel15.BackColor = Color.LightGreen;
                    textBox15.BackColor = Color.LightGreen;
                    textBox15.Text = answer15.ExpandedAnswers.First().FullName;
                    button15Load.Enabled = false;
                    button15Refused.Enabled = true;
                }
            }
            #endregion

            #region Задание №16
            var answer16 = Kim.Answers.First(x => x.TaskId == 16);

            if (answer16.Refused)
            {
                panel16.BackColor = Color.LightPink;
                textBox16.Text = "Участник отказался";
                textBox16.BackColor = Color.LightPink;
                button16Load.Enabled = true;
                button16Refused.Enabled = false;
            }
            else
            {
                if (answer16.Added)
                {
                    panel16.BackColor = Color.LightGreen;
                    textBox16.BackColor = Color.LightGreen;
                    textBox16.Text = answer16.ExpandedAnswers.First().FullName;
                    button16Load.Enabled = false;
                    button16Refused.Enabled = true;
                }
            }
            #endregion

            // In this mode the delete icon depends on the record's CanDelete flag rather than on
            // an Added flag.
            if (Kim.CanDelete)
            {
                pictureBoxDelete.Enabled = true;
                pictureBoxDelete.Visible = true;
            }
        }

        //выбираем ответные файлы
        private void button131Load_Click(object sender, EventArgs e)
        {
            // The checks run in this order: the file must have an extension, the barcode must
            // appear in the name (or the user confirms), the task prefix must appear (or the user
            // confirms), and the file must not be a .lnk shortcut. Any failed check returns before
            // anything is written or the main panel is disabled.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // CheckFile fails for names such as "answer" or "answer." that Path.GetExtension
                // reports as having no extension.
                if (!CheckFile(openFileDialog1.FileName))
                {
                    MessageBox.Show("В загружаемом файле отстуствует расширение. " +
                                    "Задайте расширение файла и повторите загрузку.",
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string idWithoutAos;
                // The barcode to look for comes from BarcodeAB in the XML mode and from KimBarcode
                // in every other mode.
                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    idWithoutAos = (this.Tag as XmlTask).BarcodeAB;
                }
                else
                {
                    // This cast only works if Tag holds a ParticipantOfflineKoge; with an XmlTask
                    // it gives null and reading KimBarcode throws.
                    idWithoutAos = (this.Tag as ParticipantOfflineKoge).KimBarcode;
                }

                // Only the file name is searched, not the folder. For example, barcode "5501"
                // against "5501_131_a.docx" passes without a prompt, while "essay.docx" opens the
                // confirmation dialog.
                if (!CheckIdInFile(idWithoutAos, Path.GetFileName(openFileDialog1.FileName))) return;
                // The prefix is matched anywhere in the name: "x_131_a.pdf" passes, but "x131.pdf"
                // lacks "131_" and triggers the prompt.
                if (!CheckTaskInFile("131_", Path.GetFileName(openFileDialog1.FileName))) return;

                // ToLower makes the check case-insensitive, so "Answer.LNK" is refused. It runs
                // after the two prompts, so a user may confirm them before the shortcut is
                // rejected.
                if (Path.GetExtension(openFileDialog1.FileName).ToLower() == ".lnk")
                {
                    MessageBox.Show("В программу запрещено загружать файл-ярлык с расширением \".lnk\"", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The main panel is disabled while the archive, XML or protobuf files are written,
                // and is re-enabled after the statistics refresh below.
                MainForm.ChangeEnablePanel(false);

                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    //Добавляем файл задания в архив
                    AddToArchive(openFileDialog1.FileName, "131_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName));
                    //Устанавливаем параметры в структуре MCYPackage
                    (this.Tag as XmlTask).FileOld13 = Path.GetFileName(openFileDialog1.FileName);
                    (this.Tag as XmlTask).FileNew13 = "131_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName);
                    (this.Tag as XmlTask).EnableFile131 = true;
                    (this.Tag as XmlTask).EnableFile132 = false;
                    (this.Tag as XmlTask).failureFile13 = false;
                    // сохраняем все используемые файлы в McyPackage.xml
                    XmlProvider ProviderXml = new XmlProvider();
                    // The XmlTask in Tag is the same object that DeleteComplectXml removes from
                    // fMain.MCYPackage.Tasks, so the edits above are in the package saved here.
                    // The archive entry is renamed to prefix plus TaskNum plus the original
                    // extension; for example, TaskNum 7 and "a.PDF" give "131_7.PDF".
                    ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
                }
                else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
                {
                    //добавляем файл задания в архив для ККЭ
                    AddExpandedAnswer(13, 131, openFileDialog1.FileName);
                }

                // Both boxes are cleared first, so an earlier refusal text in the 13.2 box does
                // not stay next to the new 13.1 file name.
                textBox131.Text = "";
                textBox132.Text = "";
                panel131.BackColor = Color.LightGreen;
                panel132.BackColor = Color.LightGreen;
                textBox131.BackColor = Color.LightGreen;
                textBox132.BackColor = Color.LightGreen;
                textBox131.Text = Path.GetFileName(openFileDialog1.FileName);
                // Both variant buttons are locked because task 13 takes one file. They come back
                // only after a refusal or after the set is restored from unused.
                button131Load.Enabled = false;
                button132Load.Enabled = false;
                button13Refused.Enabled = true;

                // The statistics are refreshed before the panel is re-enabled, so the totals
                // already include this file when the user can act again.
                MainForm.RefreshStatistic();
                MainForm.ChangeEnablePanel(true);
                MessageBox.Show("Файл успешно добавлен к комплекту", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Mirrors the 13.1 loader with the "132_" prefix and subtype 132. It sets EnableFile132,
        /// clears EnableFile131, and shares FileOld13 and FileNew13 with the other variant.
        /// </summary>
        private void button132Load_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //Проверяем наличие расширения у загружаемого файла
                if (!CheckFile(openFileDialog1.FileName))
                {
                    MessageBox.Show("В загружаемом файле отстуствует расширение. " +
                                    "Задайте расширение файла и повторите загрузку.",
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string id;
                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    id = (this.Tag as XmlTask).BarcodeAB;
                }
                else
                {
                    id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
                }

                // Same barcode search as for 13.1, on the selected file name without its folder.
                if (!CheckIdInFile(id, Path.GetFileName(openFileDialog1.FileName))) return;
                // "132_" must occur somewhere in the file name unless the user confirms the
                // prompt.
                if (!CheckTaskInFile("132_", Path.GetFileName(openFileDialog1.FileName))) return;

                // Shortcut files are refused here too, after the naming prompts.
                if (Path.GetExtension(openFileDialog1.FileName).ToLower() == ".lnk")
                {
                    MessageBox.Show("В программу запрещено загружать файл-ярлык с расширением \".lnk\"", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Disabled before any write, and re-enabled after RefreshStatistic below.
                MainForm.ChangeEnablePanel(false);

                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    //Добавляем файл задания в архив
                    AddToArchive(openFileDialog1.FileName, "132_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName));
                    //Устанавливаем параметры в структуре MCYPackage
                    (this.Tag as XmlTask).FileOld13 = Path.GetFileName(openFileDialog1.FileName);
                    (this.Tag as XmlTask).FileNew13 = "132_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName);
                    (this.Tag as XmlTask).EnableFile132 = true;
                    (this.Tag as XmlTask).EnableFile131 = false;
                    (this.Tag as XmlTask).failureFile13 = false;
                    // сохраняем все используемые файлы в McyPackage.xml
                    XmlProvider ProviderXml = new XmlProvider();
                    // FileNew13 now names the "132_" entry, which a later refusal or deletion
                    // removes from the archive.
                    ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
                }
                else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
                {
                    //добавляем файл задания в архив для ККЭ
                    AddExpandedAnswer(13, 132, openFileDialog1.FileName);
                }

                // Both boxes are cleared before the new name is written into the 13.2 box, which
                // removes any leftover refusal text from the 13.1 box.
                textBox131.Text = "";
                textBox132.Text = "";
                panel131.BackColor = Color.LightGreen;
                panel132.BackColor = Color.LightGreen;
                textBox132.BackColor = Color.LightGreen;
                textBox131.BackColor = Color.LightGreen;
                // Only the file's name is shown, not its folder.
                textBox132.Text = Path.GetFileName(openFileDialog1.FileName);
                button131Load.Enabled = false;
                button132Load.Enabled = false;
                button13Refused.Enabled = true;

                MainForm.RefreshStatistic();
                MainForm.ChangeEnablePanel(true);
                MessageBox.Show("Файл успешно добавлен к комплекту", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Single-file loader for task 14. The checks are the same as for task 13, the prefix is
        /// "14_", and the offline path passes 14 as both task id and subtype.
        /// </summary>
        private void button14Load_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (!CheckFile(openFileDialog1.FileName))
                {
                    MessageBox.Show("В загружаемом файле отстуствует расширение. " +
                                    "Задайте расширение файла и повторите загрузку.",
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string id;
                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    id = (this.Tag as XmlTask).BarcodeAB;
                }
                else
                {
                    id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
                }

                if (!CheckIdInFile(id, Path.GetFileName(openFileDialog1.FileName))) return;
                // A name such as "5501_14_essay.txt" passes; "5501-14.txt" lacks "14_" and
                // prompts.
                if (!CheckTaskInFile("14_", Path.GetFileName(openFileDialog1.FileName))) return;

                if (Path.GetExtension(openFileDialog1.FileName).ToLower() == ".lnk")
                {
                    MessageBox.Show("В программу запрещено загружать файл-ярлык с расширением \".lnk\"", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                MainForm.ChangeEnablePanel(false);

                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    //Добавляем файл задания в архив
                    AddToArchive(openFileDialog1.FileName, "14_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName));
                    //Устанавливаем параметры в структуре MCYPackage
                    (this.Tag as XmlTask).FileOld14 = Path.GetFileName(openFileDialog1.FileName);
                    (this.Tag as XmlTask).FileNew14 = "14_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName);
                    (this.Tag as XmlTask).EnableFile14 = true;
                    (this.Tag as XmlTask).failureFile14 = false;
                    // сохраняем все используемые файлы в McyPackage.xml
                    XmlProvider ProviderXml = new XmlProvider();
                    // Writes the whole package, not just this task, so unsaved changes made to
                    // other rows are saved as well.
                    ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
                }
                else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
                {
                    //добавляем файл задания в архив для ККЭ
                    AddExpandedAnswer(14, 14, openFileDialog1.FileName);
                }

                // Green marks a loaded file, and loading stays locked until a refusal.
                panel14.BackColor = Color.LightGreen;
                textBox14.BackColor = Color.LightGreen;
                textBox14.Text = Path.GetFileName(openFileDialog1.FileName);
                button14Load.Enabled = false;
                button14Refused.Enabled = true;

                MainForm.RefreshStatistic();
                MainForm.ChangeEnablePanel(true);
                MessageBox.Show("Файл успешно добавлен к комплекту", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loader for task 15, built like the task-14 loader with the "15_" prefix and subtype 15.
        /// </summary>
        private void button15Load_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //Проверяем наличие расширения у загружаемого файла
                if (!CheckFile(openFileDialog1.FileName))
                {
                    MessageBox.Show("В загружаемом файле отстуствует расширение. " +
                                    "Задайте расширение файла и повторите загрузку.",
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string id;
                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    id = (this.Tag as XmlTask).BarcodeAB;
                }
                else
                {
                    id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
                }

                if (!CheckIdInFile(id, Path.GetFileName(openFileDialog1.FileName))) return;
                // The task prefix for this loader is "15_".
                if (!CheckTaskInFile("15_", Path.GetFileName(openFileDialog1.FileName))) return;

                if (Path.GetExtension(openFileDialog1.FileName).ToLower() == ".lnk")
                {
                    MessageBox.Show("В программу запрещено загружать файл-ярлык с расширением \".lnk\"", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                MainForm.ChangeEnablePanel(false);

                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    //Добавляем файл задания в архив
                    AddToArchive(openFileDialog1.FileName, "15_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName));
                    //Устанавливаем параметры в структуре MCYPackage
                    (this.Tag as XmlTask).FileOld15 = Path.GetFileName(openFileDialog1.FileName);
                    (this.Tag as XmlTask).FileNew15 = "15_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName);
                    (this.Tag as XmlTask).EnableFile15 = true;
                    (this.Tag as XmlTask).failureFile15 = false;
                    // сохраняем все используемые файлы в McyPackage.xml
                    XmlProvider ProviderXml = new XmlProvider();
                    // The entry name follows the same pattern, for example "15_7.docx" when
                    // TaskNum is 7.
                    ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
                }
                else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
                {
                    //добавляем файл задания в архив для ККЭ
                    AddExpandedAnswer(15, 15, openFileDialog1.FileName);
                }

                // Updates the row to match the stored state without reloading from Tag.
                panel15.BackColor = Color.LightGreen;
                textBox15.BackColor = Color.LightGreen;
                textBox15.Text = Path.GetFileName(openFileDialog1.FileName);
                button15Load.Enabled = false;
                button15Refused.Enabled = true;

                MainForm.RefreshStatistic();
                MainForm.ChangeEnablePanel(true);
                MessageBox.Show("Файл успешно добавлен к комплекту", "Информация",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loader for task 16, built like the task-14 loader with the "16_" prefix and subtype 16.
        /// </summary>
        private void button16Load_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (!CheckFile(openFileDialog1.FileName))
                {
                    MessageBox.Show("В загружаемом файле отстуствует расширение. " +
                                    "Задайте расширение файла и повторите загрузку.",
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string id;
                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    id = (this.Tag as XmlTask).BarcodeAB;
                }
                else
                {
                    id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
                }

                if (!CheckIdInFile(id, Path.GetFileName(openFileDialog1.FileName))) return;
                // The task prefix for this loader is "16_".
                if (!CheckTaskInFile("16_", Path.GetFileName(openFileDialog1.FileName))) return;

                if (Path.GetExtension(openFileDialog1.FileName).ToLower() == ".lnk")
                {
                    MessageBox.Show("В программу запрещено загружать файл-ярлык с расширением \".lnk\"", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                MainForm.ChangeEnablePanel(false);

                if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                {
                    //Добавляем файл задания в архив
                    AddToArchive(openFileDialog1.FileName, "16_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName));
                    //Устанавливаем параметры в структуре MCYPackage
                    (this.Tag as XmlTask).FileOld16 = Path.GetFileName(openFileDialog1.FileName);
                    (this.Tag as XmlTask).FileNew16 = "16_" + (this.Tag as XmlTask).TaskNum + Path.GetExtension(openFileDialog1.FileName);
                    (this.Tag as XmlTask).EnableFile16 = true;
                    (this.Tag as XmlTask).failureFile16 = false;
                    // сохраняем все используемые файлы в McyPackage.xml
                    XmlProvider ProviderXml = new XmlProvider();
                    // The XML save follows the archive write, so the package names an entry that
                    // already exists in local.inp.
                    ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
                }
                else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
                {
                    //добавляем файл задания в архив для ККЭ
                    AddExpandedAnswer(16, 16, openFileDialog1.FileName);
                }

                // Same green state as the other single-file tasks.
                panel16.BackColor = Color.LightGreen;
                textBox16.BackColor = Color.LightGreen;
                textBox16.Text = Path.GetFileName(openFileDialog1.FileName);
                button16Load.Enabled = false;
                button16Refused.Enabled = true;

                MainForm.RefreshStatistic();
                MainForm.ChangeEnablePanel(true);
                MessageBox.Show("Файл успешно добавлен к комплекту", "Информация", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// проверяет наличие расширения у файла
        /// </summary>
        private bool CheckFile(string file)
        {
            // Path.GetExtension returns an empty string for "report" and for "report.", so both
            // fail, while "report.pdf" passes.
            bool ret = true;
            if (String.IsNullOrEmpty(Path.GetExtension(file))) ret = false;
            return ret;
        }

        /// <summary>
        /// если в имени файла с ответами на задание нет штрих-кода,
        /// запрашиваем подтверждение загрузки
        /// </summary>
        private bool CheckIdInFile(string ID, string fileName)
        {
            // IndexOf(string) is case-sensitive and compares with the current culture. The result
            // is true unless the confirmation dialog returns Cancel; any other result lets the
            // load continue.
            bool ret = true;
            if (fileName.IndexOf(ID) < 0)
            {
                // The dialog receives the barcode, the file name and the message text, and its
                // DialogResult decides whether loading goes on.
                fMessageCheckIdInFile fm = new fMessageCheckIdInFile(ID, fileName, "В имени файла не обнаружен штрихкод БО №1:");
                fm.ShowDialog();
                if (fm.DialogResult == DialogResult.Cancel) ret = false;
                // Disposed explicitly because a form shown with ShowDialog is not disposed when it
                // closes.
                fm.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// если в имени файла с ответами на задение нет номера задания,
        /// запрашиваем подтверждение загрузки
        /// </summary>
        private bool CheckTaskInFile(string task, string fileName)
        {
            // Works like CheckIdInFile but looks for a task prefix such as "14_". The dialog shows
            // the prefix without underscores, so "131_" appears as "131".
            bool ret = true;
            if (fileName.IndexOf(task) < 0)
            {
                fMessageCheckIdInFile fm = new fMessageCheckIdInFile(task.Replace("_", ""), fileName, "В имени файла не найден номер задания:");
                fm.ShowDialog();
                if (fm.DialogResult == DialogResult.Cancel) ret = false;
                fm.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// добавляем файл в комплект
        /// </summary>
        private void AddExpandedAnswer(int taskId, int answerSubType, string filePath)
        {
            //меняем дату выгрузки
            fMain.DataPack.UpdateTime = DateTime.Now;

            //читаем комплект
            var Kim = this.Tag as ParticipantOfflineKoge;
            // The set's answers are reloaded from its .part9 file because, after each save, the
            // in-memory record has its attachment bytes cleared by the loop further down. Saving
            // the in-memory copy as it is would write the other answers without their file data.
            var keg = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineKoge>(
                             File.ReadAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                                          , AisDirectories.DataPackPath
                                                          , $@"{Kim.GUID}.part9")));
            // Only Answers is taken from the file; the other fields of Kim keep their in-memory
            // values, and those are what get saved.
            Kim.Answers = keg.Answers;
            keg = null;

            //получаем ответ по заданию
            var answer = Kim.Answers.First(x => x.TaskId == taskId);

            //заполняем его полями  
            var fi = new FileInfo(filePath);
            // Added and Refused are set as opposites, so a loaded file replaces an earlier
            // refusal.
            answer.Added = true;
            answer.Refused = false;
            answer.AnswerSubType = answerSubType;

            // At most one attachment is kept. The first existing one is overwritten in place;
            // otherwise a new one is created and added below.
            var exa = answer.ExpandedAnswers.Count == 0
                          ? new ExpandedAnswer()
                          : answer.ExpandedAnswers.First();
            // With a single attachment, its Id is fixed at 1.
            exa.Id = 1;
            exa.FullName = fi.Name;
            // Replace removes every occurrence of the extension text, not only the last one. For
            // example, "a.pdf" gives "a", and "a.pdf.pdf" also gives "a".
            exa.Name = fi.Name.Replace(fi.Extension, "");
            exa.Extension = fi.Extension;
            // The whole file is read into memory, and Length is taken from the byte count read.
            exa.Data = File.ReadAllBytes(filePath);
            exa.Length = exa.Data.Length;
            exa.ExpandedAnswersType = EnumCollections.ExpandedAnswersType.File;

            // Adds the attachment only when it was newly created; an existing one was already
            // changed in place.
            if (answer.ExpandedAnswers.Count == 0) answer.ExpandedAnswers.Add(exa);

            // 2 marks the set as worked on, as opposed to 1 for unused and 0 for restored.
            Kim.UseFlag = 2;

            //Сохраняем обработанный комплект 
            var Bytes = ProtoBufProvider.ProtoObjectToByteArray(Kim);
            // The .part9 file receives the full record, including the file bytes just read.
            File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                          , AisDirectories.DataPackPath
                                          , $@"{Kim.GUID}.part9"), Bytes);

            //очищаем байт-код всех вложений
            foreach (var ans in Kim.Answers)
            {
                // Once the set file has been written, the bytes are dropped from memory. Kim is in
                // fMain.DataPack.Participants, so this also keeps the attachment bytes out of the
                // .pack9 file written next.
                foreach (var exxa in ans.ExpandedAnswers)
                {
                    exxa.Data = null;
                    exxa.Length = 0;
                }
            }

            //сохраняем DataPack
            var BytesPack = ProtoBufProvider.ProtoObjectToByteArray(fMain.DataPack);
            // The pack is saved with the UpdateTime set at the start of this method.
            File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                          , AisDirectories.DataPackPath
                                          , $@"{fMain.DataPack.GUID}.pack9"), BytesPack);
        }

        //отказываемся от выполнения задания 
        private void button13Refused_Click(object sender, EventArgs e)
        {
            // Refusal handler for task 13. It clears both variants, so a refusal drops whichever
            // of 13.1 or 13.2 was loaded.
            MainForm.ChangeEnablePanel(false);

            // The barcode is used only in the confirmation message at the end.
            string id;
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                id = (this.Tag as XmlTask).BarcodeAB;
            }
            else
            {
                id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
            }

            // In the XML mode, the loaded entry named by FileNew13 is deleted from local.inp.
            // RemoveFromArchive skips an empty name, which covers a task that never had a file.
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                //Удаляем файл из архива
                RemoveFromArchive((this.Tag as XmlTask).FileNew13);
                //Обнуляем параметры в структуре MCYPackage
                (this.Tag as XmlTask).FileOld13 = "";
                (this.Tag as XmlTask).FileNew13 = "";
                (this.Tag as XmlTask).failureFile13 = true;
                (this.Tag as XmlTask).EnableFile131 = false;
                (this.Tag as XmlTask).EnableFile132 = false;
                // сохраняем все используемые файлы в McyPackage.xml
                XmlProvider ProviderXml = new XmlProvider();
                ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
            }
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                //отказ от задания для комплекта ККЭ
                RefusedExpandedAnswer(13);
            }

            // Both boxes are emptied before the refusal text is written into each.
            textBox131.Text = "";
            textBox132.Text = "";
            panel131.BackColor = Color.LightPink;
            textBox131.Text = "Участник отказался";
            panel132.BackColor = Color.LightPink;
            textBox132.Text = "Участник отказался";
            textBox131.BackColor = Color.LightPink;
            textBox132.BackColor = Color.LightPink;
            // The load buttons are re-enabled so a file can still be attached later; loading
            // clears the refusal flag again.
            button131Load.Enabled = true;
            button132Load.Enabled = true;
            button13Refused.Enabled = false;

            MainForm.RefreshStatistic();
            MainForm.ChangeEnablePanel(true);
            // The confirmation names the set by the barcode read above.
            MessageBox.Show(string.Format("Комплект {0}: отказ от выполнения задания №13 зафиксирован", id),
                            "Информация",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //отказываемся от выполнения задания 
        private void button14Refused_Click(object sender, EventArgs e)
        {
            // Refusal handler for task 14; it undoes a load and records the refusal in the active
            // mode's storage.
            MainForm.ChangeEnablePanel(false);
            string id;
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                id = (this.Tag as XmlTask).BarcodeAB;
            }
            else
            {
                id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
            }

            // Removes the archived file first, then resets the names and flags, so the saved XML
            // no longer refers to a deleted entry.
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                //Удаляем файл из архива
                RemoveFromArchive((this.Tag as XmlTask).FileNew14);
                //Обнуляем параметры в структуре MCYPackage
                (this.Tag as XmlTask).FileOld14 = "";
                (this.Tag as XmlTask).FileNew14 = "";
                (this.Tag as XmlTask).failureFile14 = true;
                (this.Tag as XmlTask).EnableFile14 = false;
                // сохраняем все используемые файлы в McyPackage.xml
                XmlProvider ProviderXml = new XmlProvider();
                ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
            }
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                //отказ от задания для комплекта ККЭ
                RefusedExpandedAnswer(14);
            }

            // Pink marks a refusal, the same colour LoadDataXml and LoadDataDataPack use for
            // refused tasks.
            panel14.BackColor = Color.LightPink;
            textBox14.BackColor = Color.LightPink;

            textBox14.Text = "Участник отказался";
            button14Load.Enabled = true;
            button14Refused.Enabled = false;

            // The statistics are refreshed before the main panel is re-enabled, as in the loaders.
            MainForm.RefreshStatistic();
            MainForm.ChangeEnablePanel(true);
            MessageBox.Show(string.Format("Комплект {0}: отказ от выполнения задания №14 зафиксирован", id), "Информация",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //отказываемся от выполнения задания 
        private void button15Refused_Click(object sender, EventArgs e)
        {
            // Refusal handler for task 15, built like the task-14 one.
            MainForm.ChangeEnablePanel(false);

            string id;
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                id = (this.Tag as XmlTask).BarcodeAB;
            }
            else
            {
                id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
            }

            // Clears FileOld15 and FileNew15 and sets failureFile15, the state LoadDataXml reads
            // as refused.
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                //Удаляем файл из архива
                RemoveFromArchive((this.Tag as XmlTask).FileNew15);
                //Обнуляем параметры в структуре MCYPackage
                (this.Tag as XmlTask).FileOld15 = "";
                (this.Tag as XmlTask).FileNew15 = "";
                (this.Tag as XmlTask).failureFile15 = true;
                (this.Tag as XmlTask).EnableFile15 = false;
                // сохраняем все используемые файлы в McyPackage.xml
                XmlProvider ProviderXml = new XmlProvider();
                ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
            }
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                //отказ от задания для комплекта ККЭ
                RefusedExpandedAnswer(15);
            }

            // The load button stays usable so a file can still replace the refusal.
            panel15.BackColor = Color.LightPink;
            textBox15.BackColor = Color.LightPink;

            textBox15.Text = "Участник отказался";
            button15Load.Enabled = true;
            button15Refused.Enabled = false;

            MainForm.RefreshStatistic();
            MainForm.ChangeEnablePanel(true);

            MessageBox.Show(string.Format("Комплект {0}: отказ от выполнения задания №15 зафиксирован", id), "Информация",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //отказываемся от выполнения задания 
        private void button16Refused_Click(object sender, EventArgs e)
        {
            // Refusal handler for task 16, built like the task-14 one.
            MainForm.ChangeEnablePanel(false);

            string id;
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                id = (this.Tag as XmlTask).BarcodeAB;
            }
            else
            {
                id = (this.Tag as ParticipantOfflineKoge).KimBarcode;
            }

            // The entry to remove is named by FileNew16, as stored when the file was loaded.
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                //Удаляем файл из архива
                RemoveFromArchive((this.Tag as XmlTask).FileNew16);
                //Обнуляем параметры в структуре MCYPackage
                (this.Tag as XmlTask).FileOld16 = "";
                (this.Tag as XmlTask).FileNew16 = "";
                (this.Tag as XmlTask).failureFile16 = true;
                (this.Tag as XmlTask).EnableFile16 = false;
                // сохраняем все используемые файлы в McyPackage.xml
                XmlProvider ProviderXml = new XmlProvider();
                ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
            }
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                //отказ от задания для комплекта ККЭ
                RefusedExpandedAnswer(16);
            }

            // Same pink refused state as the other tasks.
            panel16.BackColor = Color.LightPink;
            textBox16.BackColor = Color.LightPink;

            textBox16.Text = "Участник отказался";
            button16Load.Enabled = true;
            button16Refused.Enabled = false;

            MainForm.RefreshStatistic();
            MainForm.ChangeEnablePanel(true);

            // The message confirms the refusal for this set's barcode.
            MessageBox.Show(string.Format("Комплект {0}: отказ от выполнения задания №16 зафиксирован", id), "Информация",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// отказываемся от выполнения задания для комплекта ККЭ
        /// </summary>
        private void RefusedExpandedAnswer(int taskId)
        {
            //меняем дату выгрузки
            fMain.DataPack.UpdateTime = DateTime.Now;

            //читаем комплект
            var Kim = this.Tag as ParticipantOfflineKoge;
            // Reloaded from the .part9 file for the same reason as in AddExpandedAnswer: the
            // in-memory answers had their bytes cleared after the last save.
            var keg = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineKoge>(
                          File.ReadAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                                       , AisDirectories.DataPackPath
                                                       , $@"{Kim.GUID}.part9")));
            Kim.Answers = keg.Answers;
            keg = null;

            //получаем ответ по заданию
            var answer = Kim.Answers.First(x => x.TaskId == taskId);

            //заполняем его полями    
            answer.Refused = true;
            // The answer is reset to refused. Subtype 0 and an empty list drop any attachment, so
            // the saved set no longer contains the file.
            answer.Added = false;
            answer.AnswerSubType = 0;
            answer.ExpandedAnswers = new List<ExpandedAnswer>();

            // A refusal also counts as work on the set, so UseFlag becomes 2.
            Kim.UseFlag = 2;

            //Сохраняем обработанный комплект 
            var Bytes = ProtoBufProvider.ProtoObjectToByteArray(Kim);
            // Writes the refused answer together with the other answers' file bytes that were
            // reloaded above.
            File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                          , AisDirectories.DataPackPath
                                          , $@"{Kim.GUID}.part9"), Bytes);

            //очищаем байт-код всех вложений
            foreach (var ans in Kim.Answers)
            {
                // The bytes are cleared after saving so the .pack9 file written next does not
                // contain them.
                foreach (var exa in ans.ExpandedAnswers)
                {
                    exa.Data = null;
                    exa.Length = 0;
                }
            }

            //сохраняем DataPack
            var BytesPack = ProtoBufProvider.ProtoObjectToByteArray(fMain.DataPack);
            // Saves the pack with the updated time and this participant's record without
            // attachment bytes.
            File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                          , AisDirectories.DataPackPath
                                          , $@"{fMain.DataPack.GUID}.pack9"), BytesPack);
        }

        //удаление комплекта
        private void pictureBoxDelete_Click(object sender, EventArgs e)
        {
            //для Конфигуратора
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                // Deletion in the XML mode goes through the archive and McyPackage.xml.
                DeleteComplectXml();
            }
            //для ККЭ
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                // Deletion in the offline mode removes the .part9 file and rewrites the .pack9
                // file.
                DeleteComplectDataPack();
            }
        }

        private void DeleteComplectXml()
        {
            // Nothing is changed unless the confirmation dialog returns OK.
            fMessageDelete fMes = new fMessageDelete((this.Tag as XmlTask).BarcodeAB);
            fMes.ShowDialog();
            if (fMes.DialogResult == DialogResult.OK)
            {
                //Удаляем файл из архива
                RemoveFromArchive((this.Tag as XmlTask).FileNew13);
                // Entries for tasks 13 to 16 are removed one by one; FileNew13 covers whichever
                // variant was loaded, and empty names are skipped.
                RemoveFromArchive((this.Tag as XmlTask).FileNew14);
                RemoveFromArchive((this.Tag as XmlTask).FileNew15);
                RemoveFromArchive((this.Tag as XmlTask).FileNew16);
                //Очищаем структуру с файлами задания
                fMain.MCYPackage.Tasks.Remove(this.Tag as XmlTask);

                // сохраняем все используемые файлы в McyPackage.xml
                XmlProvider ProviderXml = new XmlProvider();
                // Saves after the XmlTask has been removed from MCYPackage.Tasks, so the file no
                // longer lists this set.
                ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");

                // The panel is removed from the form's list before RecountTaskPanel runs, so the
                // remaining rows are renumbered without it.
                MainForm.TaskPanels.Remove(this);
                MainForm.RefreshStatistic();
                MainForm.RecountTaskPanel();
                // Disposing a WinForms control also detaches it from its parent, which takes the
                // row off the screen.
                this.Dispose();
            }
            else if (fMes.DialogResult == DialogResult.Cancel)
            {
                // On Cancel the dialog is released and the set stays unchanged.
                fMes.Dispose();
            }
        }

        /// <summary>
        /// Удаление комплекта для KGE
        /// </summary>
        private void DeleteComplectDataPack()
        {
            // In the offline mode the set is the ParticipantOfflineKoge in Tag.
            var Kim = this.Tag as ParticipantOfflineKoge;
            // The confirmation dialog shows the set's barcode.
            fMessageDelete fMes = new fMessageDelete(Kim.KimBarcode);
            fMes.ShowDialog();
            if (fMes.DialogResult == DialogResult.OK)
            {
                //Удаляем комплект из DataPack
                File.Delete(Path.Combine(AisDirectories.ApplicationStartupPath
                                       , AisDirectories.DataPackPath
                                       , $@"{Kim.GUID}.part9"));
                // The set file is deleted before the participant leaves the pack, so the saved
                // .pack9 no longer lists it. File.Delete does not throw when the file is already
                // gone.
                fMain.DataPack.Participants.Remove(Kim);

                //сохраняем DataPack
                var BytesPack = ProtoBufProvider.ProtoObjectToByteArray(fMain.DataPack);
                // The pack is rewritten without the deleted participant.
                File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                              , AisDirectories.DataPackPath
                                              , $@"{fMain.DataPack.GUID}.pack9"), BytesPack);

                // As in the XML path, the panel leaves TaskPanels before statistics and numbering
                // are refreshed, and is then disposed.
                MainForm.TaskPanels.Remove(this);
                MainForm.RefreshStatistic();
                MainForm.RecountTaskPanel();
                this.Dispose();
            }
            else if (fMes.DialogResult == DialogResult.Cancel)
            {
                // Cancel only releases the dialog.
                fMes.Dispose();
            }
        }

        //Комплект не использовался при тестировании ППЭ 
        private void buttonKimRefused_Click(object sender, EventArgs e)
        {
            // Toggles the set between unused and in use. buttonKimRefused.Tag holds "0" when the
            // next click marks the set unused and "1" when it restores it; DisableEmpty and
            // EnableEmpty flip the tag.
            MainForm.ChangeEnablePanel(false);

            //для Конфигуратора
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                // XML mode: clears the archived files and the task flags.
                KimRefuseXml();
            }
            //для ККЭ
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                // Offline mode: rewrites UseFlag and the answers in the protobuf files.
                KimRefuseDataPack();
            }

            // The statistics are refreshed in both modes before the main panel is re-enabled.
            MainForm.RefreshStatistic();
            MainForm.ChangeEnablePanel(true);
        }

        /// <summary>
        /// фиксируем неиспользованные комплекты в Конфигураторе
        /// </summary>
        private void KimRefuseXml()
        {
            // "0" means the set is in use and is now being marked unused.
            if (buttonKimRefused.Tag.ToString() == "0")
            {
                //Удаляем файл из архива
                RemoveFromArchive((this.Tag as XmlTask).FileNew13);
                // Every loaded file leaves the archive before the flags are cleared, because the
                // cleared FileNew names could not find the entries afterwards.
                RemoveFromArchive((this.Tag as XmlTask).FileNew14);
                RemoveFromArchive((this.Tag as XmlTask).FileNew15);
                RemoveFromArchive((this.Tag as XmlTask).FileNew16);

                // Marking a set unused clears all refusals as well as files, so a restored set
                // starts with no recorded state for any task.
                DisableEmpty();
                (this.Tag as XmlTask).EmptyTask = true;
                (this.Tag as XmlTask).FileOld13 = "";
                (this.Tag as XmlTask).FileNew13 = "";
                (this.Tag as XmlTask).failureFile13 = false;
                (this.Tag as XmlTask).EnableFile131 = false;
                (this.Tag as XmlTask).EnableFile132 = false;
                (this.Tag as XmlTask).FileOld14 = "";
                (this.Tag as XmlTask).FileNew14 = "";
                (this.Tag as XmlTask).failureFile14 = false;
                (this.Tag as XmlTask).EnableFile14 = false;
                (this.Tag as XmlTask).FileOld15 = "";
                (this.Tag as XmlTask).FileNew15 = "";
                (this.Tag as XmlTask).failureFile15 = false;
                (this.Tag as XmlTask).EnableFile15 = false;
                (this.Tag as XmlTask).FileOld16 = "";
                (this.Tag as XmlTask).FileNew16 = "";
                (this.Tag as XmlTask).failureFile16 = false;
                (this.Tag as XmlTask).EnableFile16 = false;

                // The message names the set by BarcodeAB.
                MessageBox.Show(string.Format("Комплект {0} зафиксирован в программе, как неиспользуемый.", (this.Tag as XmlTask).BarcodeAB),
                                "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (buttonKimRefused.Tag.ToString() == "1")
            {
                // Restore only clears EmptyTask. The boxes keep the "-" text DisableEmpty wrote
                // until a file or refusal is recorded.
                EnableEmpty();
                (this.Tag as XmlTask).EmptyTask = false;
            }

            // сохраняем все используемые файлы в McyPackage.xml
            XmlProvider ProviderXml = new XmlProvider();
            // Saved in both branches, so the toggle persists across restarts.
            ProviderXml.Save(ref fMain.MCYPackage, Application.StartupPath + "\\data\\McyPackage.xml");
        }

        /// <summary>
        /// фиксируем неиспользованные комплекты в ККЭ
        /// </summary>
        private void KimRefuseDataPack()
        {
            // Unlike AddExpandedAnswer, this method does not reload answers from .part9; it writes
            // the record as it is in memory.
            var Kim = this.Tag as ParticipantOfflineKoge;
            // The pack's time changes in both branches, because both rewrite the pack.
            fMain.DataPack.UpdateTime = DateTime.Now;

            //фиксируем неиспользованный комплект
            if (buttonKimRefused.Tag.ToString() == "0")
            {
                // 1 is the UseFlag value LoadDataDataPack reads as unused.
                Kim.UseFlag = 1;

                //фиксируем, что не приступал к заданиям
                foreach (var answer in Kim.Answers)
                {
                    // Every answer is reset, including the short answer, and its attachments are
                    // dropped, so nothing is lost by writing from memory in this branch.
                    answer.Added = false;
                    answer.Refused = false;
                    answer.AnswerSubType = 0;
                    answer.ShortAnswer = "";
                    answer.ExpandedAnswers = new List<ExpandedAnswer>();
                }

                //Сохраняем обработанный комплект 
                var Bytes = ProtoBufProvider.ProtoObjectToByteArray(Kim);
                // The set file is written first, then the pack, as in the other offline writes.
                File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                              , AisDirectories.DataPackPath
                                              , $@"{Kim.GUID}.part9"), Bytes);

                //сохраняем DataPack
                var BytesPack = ProtoBufProvider.ProtoObjectToByteArray(fMain.DataPack);
                // The pack is saved so that its UpdateTime and its copy of this participant match.
                File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                              , AisDirectories.DataPackPath
                                              , $@"{fMain.DataPack.GUID}.pack9"), BytesPack);

                // The row is greyed and the button changes to "Восстановить" with tag "1".
                DisableEmpty();

                MessageBox.Show($"Комплект {Kim.KimBarcode} зафиксирован в программе, как неиспользуемый",
                               "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            //восстанавливаем комплект как использованный
            else if (buttonKimRefused.Tag.ToString() == "1")
            {
                // 0 marks the set as in use again; its answers are left as they are.
                Kim.UseFlag = 0;

                //Сохраняем обработанный комплект 
                var Bytes = ProtoBufProvider.ProtoObjectToByteArray(Kim);
                // The restored set is written from the in-memory record.
                File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                              , AisDirectories.DataPackPath
                                              , $@"{Kim.GUID}.part9"), Bytes);

                //сохраняем DataPack
                var BytesPack = ProtoBufProvider.ProtoObjectToByteArray(fMain.DataPack);
                // The pack is saved with the new time.
                File.WriteAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath
                                              , AisDirectories.DataPackPath
                                              , $@"{fMain.DataPack.GUID}.pack9"), BytesPack);

                // The panels are re-enabled; the boxes keep "-" until the operator loads files or
                // records refusals.
                EnableEmpty();
            }
        }

        /// <summary>
        /// Puts the row into the unused state. Disabling a panel also disables the buttons inside
        /// it, while button13Refused sits directly in groupBox1 and is disabled on its own.
        /// </summary>
        private void DisableEmpty()
        {
            groupBox1.BackColor = Color.MistyRose;
            buttonKimRefused.Text = "Восстановить";
            // Tag "1" tells the next click on this button to restore the set.
            buttonKimRefused.Tag = "1";

            panel131.Enabled = false;
            panel132.Enabled = false;
            button13Refused.Enabled = false;
            // "-" marks a task with neither a file nor a refusal while the set is unused.
            textBox131.Text = "-";
            textBox132.Text = "-";
            panel131.BackColor = Color.WhiteSmoke;
            panel132.BackColor = Color.WhiteSmoke;
            textBox131.BackColor = Color.WhiteSmoke;
            textBox132.BackColor = Color.WhiteSmoke;

            panel14.Enabled = false;
            textBox14.Text = "-";
            panel14.BackColor = Color.WhiteSmoke;
            textBox14.BackColor = Color.WhiteSmoke;

            panel15.Enabled = false;
            textBox15.Text = "-";
            panel15.BackColor = Color.WhiteSmoke;
            textBox15.BackColor = Color.WhiteSmoke;

            panel16.Enabled = false;
            textBox16.Text = "-";
            panel16.BackColor = Color.WhiteSmoke;
            textBox16.BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Puts the row back into the usable state with every load and refuse button on.
        /// LoadDataXml and LoadDataDataPack call it before their per-task blocks, which then switch
        /// off the buttons that do not fit a loaded or refused task.
        /// </summary>
        private void EnableEmpty()
        {
            // Restores the parity colour that the constructor stored in this.BackColor.
            groupBox1.BackColor = this.BackColor;
            buttonKimRefused.Text = "Не использовался";
            buttonKimRefused.Tag = "0";

            panel131.Enabled = true;
            panel132.Enabled = true;
            button13Refused.Enabled = true;
            button131Load.Enabled = true;
            button132Load.Enabled = true;

            panel14.Enabled = true;
            button14Load.Enabled = true;
            button14Refused.Enabled = true;

            panel15.Enabled = true;
            button15Load.Enabled = true;
            button15Refused.Enabled = true;

            panel16.Enabled = true;
            button16Load.Enabled = true;
            button16Refused.Enabled = true;
        }

        /// <summary>
        /// Добавление файла в архив
        /// </summary>		
        private void AddToArchive(string fileDirectory, string fileName)
        {
            // Adds a file to local.inp under a new entry name. If adding throws ArgumentException
            // on the first attempt, the archive is saved, the same-named entry is removed,
            // TryCount becomes 1 and the method calls itself once. That nested attempt resets
            // TryCount to 0 whether it succeeds or shows the error.
            bool TryAgain = false;

            // DotNetZip's ZipFile(path) reads the existing archive; Save at the end writes it
            // back.
            using (ZipFile zip = new ZipFile(Application.StartupPath + "\\data\\local.inp"))
            {
                // The password applies to entries added through this instance.
                zip.Password = "<archive-password>";
                // Entry names that need it are stored as UTF-8, so Cyrillic file names survive.
                zip.UseUnicodeAsNecessary = true;  // utf-8
                // Favours speed over size for the compressed entries.
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;

                try
                {
                    // AddFile adds the file from its path, and setting FileName renames the entry
                    // to the task-based name, for example "14_7.pdf".
                    zip.AddFile(fileDirectory).FileName = fileName;
                    // A success resets the shared counter, so a later failure gets its own retry.
                    TryCount = 0;
                }
                catch (System.ArgumentException ex)
                {
                    // A second ArgumentException during the retry is reported to the user instead
                    // of retrying again.
                    if (TryCount == 1)
                    {
                        //Вывод сообщения об ошибке
                        TryCount = 0;
                        // The message includes the full exception text.
                        MessageBox.Show("Ошибка при добавлении файла.\r\n\r\n" + ex.ToString(), "Ошибка",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        TryAgain = true;
                }

                // Save runs even after a failure, writing back whatever the archive currently
                // holds.
                zip.Save();
            }

            //Повторная попытка добавления
            if (TryAgain)
            {
                //Удаление файла из архива
                RemoveFromArchive(fileName);
                // Raised before the nested call, so a second failure there shows the error
                // instead of retrying again; the nested call leaves TryCount at 0.
                TryCount = TryCount + 1;
                //Повторная попытка добавления
                AddToArchive(fileDirectory, fileName);
            }

        }

        /// <summary>
        /// Удаление файла из архива
        /// </summary>		
        private void RemoveFromArchive(string fileName)
        {
            // Opens the same archive and rewrites it on Save.
            using (ZipFile zip = new ZipFile(Application.StartupPath + "\\data\\local.inp"))
            {
                // Set the same way as in AddToArchive, so both methods open the archive with the
                // same settings.
                zip.Password = "<archive-password>";
                zip.UseUnicodeAsNecessary = true;  // utf-8
                // The compression setting matches AddToArchive for the rewritten archive.
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;

                //Удаляем файл с нужным наименованием
                if (fileName != "")
                    if (zip.SelectEntries(fileName).Count > 0)
                        zip.RemoveEntry(fileName);

                // Save runs whether or not an entry was removed. Empty names, which refusal and
                // deletion pass for tasks without a file, are skipped, and SelectEntries confirms
                // a matching entry exists before RemoveEntry is called.
                zip.Save();
            }
        }
    }
}
