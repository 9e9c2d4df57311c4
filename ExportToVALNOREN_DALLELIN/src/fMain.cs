/*
 * Builds the export window. The constructor first calls AisDirectories.CreateDirectories and loads
 * the package XML. In OfflineCollector mode it also reads the participant data pack named by the
 * package's PackId. It then adds one numbered ucTaskPanel row per kit or participant.
 * CommonSettings.StationModuleMode decides both where the rows come from and how RefreshStatistic
 * counts, so the two branches must stay in step. MCYPackage and DataPack are static, and every row
 * receives this form, whose public RefreshStatistic, ChangeEnablePanel and RecountTaskPanel can be
 * called from outside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExportToVALNOREN_DALLELIN.Helper;
using LanreNex;
using LanreNex.Models.Entities;
using PartSrvc.Enums;
using PartSrvc.Models.Entities;
using PartSrvc.Provider;

namespace ExportToVALNOREN_DALLELIN
{
    /// <summary>
    /// Main window: the package's details, one ucTaskPanel row per exam kit, the statistics and
    /// the export. Mode 0 takes the kits from data\McyPackage.xml, mode 1 from
    /// data\pack\{PackId}.pack9.
    /// </summary>
    public class fMain : Form
    {
        public static McyPackage MCYPackage = new McyPackage();

        public static ParticipantDataPackKoge DataPack = new ParticipantDataPackKoge();

        public List<ucTaskPanel> TaskPanels = new List<ucTaskPanel>();

        private FlowLayoutPanel panelTasks;

        private Label labelPackage;

        private Label labelStatistic;

        private Button buttonExport;

        public fMain()
        {
            InitializeComponent();
            AisDirectories.CreateDirectories();

            string path = Application.StartupPath + "\\data\\McyPackage.xml";
            // The error box appears when the file is missing or when Load returns true. In either
            // case the package is replaced by an empty one, so the loops below see zero tasks
            // instead of a half-filled object.
            if (!File.Exists(path) || new XmlProvider().Load(ref MCYPackage, path))
            {
                MessageBox.Show("Не удалось загрузить пакет " + path, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MCYPackage = new McyPackage();
            }
            if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                // Unlike the XML, the .pack9 file is read without an existence check, so a missing
                // file throws from the constructor.
                DataPack = ProtoBufProvider.ProtoByteArrayToObject<ParticipantDataPackKoge>(
                    File.ReadAllBytes(Path.Combine(AisDirectories.ApplicationStartupPath, AisDirectories.DataPackPath, $"{MCYPackage.PackId}.pack9")));
            }

            // AuditoriumName is the only value guarded against null here, because it is passed to
            // AudPpe rather than formatted directly.
            labelPackage.Text = string.Format("Регион: {0} {1}    Предмет: {2} {3}    Дата экзамена: {4}\r\nППЭ: {5}    Аудитория: {6}    Пакет: {7}",
                MCYPackage.RegionCode, MCYPackage.RegionName, MCYPackage.SubjectCode, MCYPackage.SubjectName, MCYPackage.ExamDate,
                MCYPackage.StationCode, new FormattingData().AudPpe(MCYPackage.AuditoriumName ?? ""), MCYPackage.PackageName);

            // Suspending layout lets all rows be added with a single layout pass at ResumeLayout.
            panelTasks.SuspendLayout();
            // AutomaticSettingUp rows are named by BarcodeAB, and OfflineCollector rows by
            // KimBarcode. In any other mode the panel stays empty and every statistic stays 0. The
            // Load call runs only after the row is already in TaskPanels.
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
                foreach (var task in MCYPackage.Tasks)
                    AddTaskPanel(task.BarcodeAB, task).LoadDataXml();
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
                foreach (var participant in DataPack.Participants)
                    AddTaskPanel(participant.KimBarcode, participant).LoadDataDataPack();
            panelTasks.ResumeLayout();
            RefreshStatistic();
        }

        private ucTaskPanel AddTaskPanel(string name, object tag)
        {
            // The number is taken before the Add, so rows are numbered from 1. Tag keeps the
            // source XmlTask or participant for the row.
            var taskPanel = new ucTaskPanel(name, TaskPanels.Count + 1, this) { Tag = tag };
            TaskPanels.Add(taskPanel);
            panelTasks.Controls.Add(taskPanel);
            return taskPanel;
        }

        /// <summary>
        /// Recounts the kits, the unused kits and the loaded answer files.
        /// </summary>
        public void RefreshStatistic()
        {
            int all = 0, unused = 0, files = 0;
            if (CommonSettings.StationModuleMode == StationMode.AutomaticSettingUp)
            {
                all = MCYPackage.Tasks.Count;
                unused = MCYPackage.Tasks.Count(x => x.EmptyTask);
                // Each of the five Enable flags counts as one file. For example, a kit with only
                // 131 and 14 enabled adds 2.
                files = MCYPackage.Tasks.Sum(x => (x.EnableFile131 ? 1 : 0) + (x.EnableFile132 ? 1 : 0) + (x.EnableFile14 ? 1 : 0) + (x.EnableFile15 ? 1 : 0) + (x.EnableFile16 ? 1 : 0));
            }
            else if (CommonSettings.StationModuleMode == StationMode.OfflineCollector)
            {
                all = DataPack.Participants.Count;
                // Only UseFlag 1 counts as unused. Other values, such as the 2 the issuer sets
                // after an upload, count as used.
                unused = DataPack.Participants.Count(x => x.UseFlag == 1);
                // Only expanded answers that have Added set count as files.
                files = DataPack.Participants.Sum(x => x.Answers.Count(a => a.AnswerType == EnumCollections.AnswersType.Expanded && a.Added));
            }
            labelStatistic.Text = $"Комплектов: {all}    Не использовалось: {unused}    Загружено файлов: {files}";
        }

        public void ChangeEnablePanel(bool enable)
        {
            panelTasks.Enabled = enable;
        }

        /// <summary>
        /// Renumbers the rows from 1 after one is removed.
        /// </summary>
        public void RecountTaskPanel()
        {
            // Numbering follows list order, so the removed row must already be out of TaskPanels
            // before this runs.
            for (int i = 0; i < TaskPanels.Count; i++)
                TaskPanels[i].Recount(i + 1);
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (var export = new fExport())
                export.ShowDialog(this);
            // fExport closes itself with Dispose instead of Close, which under Mono leaves this window disabled.
            Enabled = true;
        }

        private void InitializeComponent()
        {
            this.labelPackage = new Label();
            this.labelStatistic = new Label();
            this.buttonExport = new Button();
            this.panelTasks = new FlowLayoutPanel();
            this.SuspendLayout();
            this.labelPackage.Dock = DockStyle.Top;
            this.labelPackage.Height = 44;
            this.labelPackage.Padding = new Padding(8, 4, 8, 0);
            this.labelStatistic.Dock = DockStyle.Bottom;
            this.labelStatistic.Height = 32;
            this.labelStatistic.Padding = new Padding(8, 8, 8, 0);
            this.buttonExport.Text = "Экспорт";
            this.buttonExport.Size = new System.Drawing.Size(120, 26);
            this.buttonExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonExport.Location = new System.Drawing.Point(1110, 624);
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            this.panelTasks.Dock = DockStyle.Fill;
            this.panelTasks.AutoScroll = true;
            this.panelTasks.FlowDirection = FlowDirection.TopDown;
            this.panelTasks.WrapContents = false;
            this.ClientSize = new System.Drawing.Size(1250, 660);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.panelTasks);
            this.Controls.Add(this.labelStatistic);
            this.Controls.Add(this.labelPackage);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Экспорт файлов ответов";
            this.ResumeLayout(false);
        }
    }
}
