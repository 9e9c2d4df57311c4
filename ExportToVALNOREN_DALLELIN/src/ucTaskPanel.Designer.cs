namespace ExportToVALNOREN_DALLELIN
{
    partial class ucTaskPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button13Refused = new System.Windows.Forms.Button();
            this.panel132 = new System.Windows.Forms.Panel();
            this.textBox132 = new System.Windows.Forms.TextBox();
            this.button132Load = new System.Windows.Forms.Button();
            this.panel131 = new System.Windows.Forms.Panel();
            this.textBox131 = new System.Windows.Forms.TextBox();
            this.button131Load = new System.Windows.Forms.Button();
            this.buttonKimRefused = new System.Windows.Forms.Button();
            this.pictureBoxDelete = new System.Windows.Forms.PictureBox();
            this.button15Refused = new System.Windows.Forms.Button();
            this.panel16 = new System.Windows.Forms.Panel();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.button16Load = new System.Windows.Forms.Button();
            this.panel15 = new System.Windows.Forms.Panel();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.button15Load = new System.Windows.Forms.Button();
            this.panel14 = new System.Windows.Forms.Panel();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.button14Refused = new System.Windows.Forms.Button();
            this.button14Load = new System.Windows.Forms.Button();
            this.labelTaskName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button16Refused = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel132.SuspendLayout();
            this.panel131.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelete)).BeginInit();
            this.panel16.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel14.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox1.Controls.Add(this.buttonKimRefused);
            this.groupBox1.Controls.Add(this.button13Refused);
            this.groupBox1.Controls.Add(this.panel132);
            this.groupBox1.Controls.Add(this.panel131);
            this.groupBox1.Controls.Add(this.pictureBoxDelete);
            this.groupBox1.Controls.Add(this.button15Refused);
            this.groupBox1.Controls.Add(this.panel16);
            this.groupBox1.Controls.Add(this.panel15);
            this.groupBox1.Controls.Add(this.panel14);
            this.groupBox1.Controls.Add(this.labelTaskName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1000, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // button13Refused
            // 
            this.button13Refused.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button13Refused.ForeColor = System.Drawing.Color.Black;
            this.button13Refused.Location = new System.Drawing.Point(285, 17);
            this.button13Refused.Name = "button13Refused";
            this.button13Refused.Size = new System.Drawing.Size(53, 23);
            this.button13Refused.TabIndex = 1;
            this.button13Refused.TabStop = false;
            this.button13Refused.Text = "Отказ";
            this.toolTip1.SetToolTip(this.button13Refused, "Участник не приступал к заданию №13");
            this.button13Refused.UseVisualStyleBackColor = true;
            this.button13Refused.Click += new System.EventHandler(this.button13Refused_Click);
            // 
            // panel132
            // 
            this.panel132.BackColor = System.Drawing.SystemColors.Control;
            this.panel132.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel132.Controls.Add(this.textBox132);
            this.panel132.Controls.Add(this.button132Load);
            this.panel132.Location = new System.Drawing.Point(313, 13);
            this.panel132.Name = "panel132";
            this.panel132.Size = new System.Drawing.Size(152, 62);
            this.panel132.TabIndex = 2;
            // 
            // textBox132
            // 
            this.textBox132.BackColor = System.Drawing.SystemColors.Control;
            this.textBox132.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox132.Location = new System.Drawing.Point(2, 28);
            this.textBox132.Multiline = true;
            this.textBox132.Name = "textBox132";
            this.textBox132.ReadOnly = true;
            this.textBox132.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox132.Size = new System.Drawing.Size(145, 30);
            this.textBox132.TabIndex = 3;
            this.textBox132.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button132Load
            // 
            this.button132Load.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button132Load.Location = new System.Drawing.Point(41, 3);
            this.button132Load.Name = "button132Load";
            this.button132Load.Size = new System.Drawing.Size(107, 23);
            this.button132Load.TabIndex = 0;
            this.button132Load.TabStop = false;
            this.button132Load.Text = "Загрузить №13.2";
            this.toolTip1.SetToolTip(this.button132Load, "Загрузить файл с ответом на задание №13.2");
            this.button132Load.UseVisualStyleBackColor = true;
            this.button132Load.Click += new System.EventHandler(this.button132Load_Click);
            // 
            // panel131
            // 
            this.panel131.BackColor = System.Drawing.SystemColors.Control;
            this.panel131.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel131.Controls.Add(this.textBox131);
            this.panel131.Controls.Add(this.button131Load);
            this.panel131.Location = new System.Drawing.Point(159, 13);
            this.panel131.Name = "panel131";
            this.panel131.Size = new System.Drawing.Size(152, 62);
            this.panel131.TabIndex = 3;
            // 
            // textBox131
            // 
            this.textBox131.BackColor = System.Drawing.SystemColors.Control;
            this.textBox131.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox131.Location = new System.Drawing.Point(2, 28);
            this.textBox131.Multiline = true;
            this.textBox131.Name = "textBox131";
            this.textBox131.ReadOnly = true;
            this.textBox131.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox131.Size = new System.Drawing.Size(145, 30);
            this.textBox131.TabIndex = 2;
            this.textBox131.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button131Load
            // 
            this.button131Load.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button131Load.Location = new System.Drawing.Point(2, 3);
            this.button131Load.Name = "button131Load";
            this.button131Load.Size = new System.Drawing.Size(106, 23);
            this.button131Load.TabIndex = 0;
            this.button131Load.TabStop = false;
            this.button131Load.Text = "Загрузить №13.1";
            this.toolTip1.SetToolTip(this.button131Load, "Загрузить файл с ответом на задание №13.1");
            this.button131Load.UseVisualStyleBackColor = true;
            this.button131Load.Click += new System.EventHandler(this.button131Load_Click);
            // 
            // buttonKimRefused
            // 
            this.buttonKimRefused.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonKimRefused.Location = new System.Drawing.Point(17, 53);
            this.buttonKimRefused.Name = "buttonKimRefused";
            this.buttonKimRefused.Size = new System.Drawing.Size(118, 23);
            this.buttonKimRefused.TabIndex = 0;
            this.buttonKimRefused.TabStop = false;
            this.buttonKimRefused.Tag = "0";
            this.buttonKimRefused.Text = "Не использовался";
            this.buttonKimRefused.UseVisualStyleBackColor = true;
            this.buttonKimRefused.Click += new System.EventHandler(this.buttonKimRefused_Click);
            // 
            // pictureBoxDelete
            // 
            this.pictureBoxDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxDelete.Enabled = false;
            this.pictureBoxDelete.Image = global::ExportToVALNOREN_DALLELIN.Properties.Resources.remove_9283;
            this.pictureBoxDelete.InitialImage = null;
            this.pictureBoxDelete.Location = new System.Drawing.Point(5, 12);
            this.pictureBoxDelete.Name = "pictureBoxDelete";
            this.pictureBoxDelete.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxDelete.TabIndex = 0;
            this.pictureBoxDelete.TabStop = false;
            this.pictureBoxDelete.Visible = false;
            this.pictureBoxDelete.Click += new System.EventHandler(this.pictureBoxDelete_Click);
            // 
            // button15Refused
            // 
            this.button15Refused.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button15Refused.ForeColor = System.Drawing.Color.Black;
            this.button15Refused.Location = new System.Drawing.Point(750, 17);
            this.button15Refused.Name = "button15Refused";
            this.button15Refused.Size = new System.Drawing.Size(53, 23);
            this.button15Refused.TabIndex = 0;
            this.button15Refused.TabStop = false;
            this.button15Refused.Text = "Отказ";
            this.toolTip1.SetToolTip(this.button15Refused, "Участник не приступал к заданию №15");
            this.button15Refused.UseVisualStyleBackColor = true;
            this.button15Refused.Click += new System.EventHandler(this.button15Refused_Click);
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.SystemColors.Control;
            this.panel16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel16.Controls.Add(this.button16Refused);
            this.panel16.Controls.Add(this.textBox16);
            this.panel16.Controls.Add(this.button16Load);
            this.panel16.Location = new System.Drawing.Point(810, 13);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(168, 62);
            this.panel16.TabIndex = 0;
            // 
            // textBox16
            // 
            this.textBox16.BackColor = System.Drawing.SystemColors.Control;
            this.textBox16.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox16.Location = new System.Drawing.Point(2, 28);
            this.textBox16.Multiline = true;
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox16.Size = new System.Drawing.Size(165, 30);
            this.textBox16.TabIndex = 3;
            this.textBox16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button16Load
            // 
            this.button16Load.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button16Load.Location = new System.Drawing.Point(1, 3);
            this.button16Load.Name = "button16Load";
            this.button16Load.Size = new System.Drawing.Size(107, 23);
            this.button16Load.TabIndex = 0;
            this.button16Load.TabStop = false;
            this.button16Load.Text = "Загрузить №16";
            this.toolTip1.SetToolTip(this.button16Load, "Загрузить файл с ответом на задание №16");
            this.button16Load.UseVisualStyleBackColor = true;
            this.button16Load.Click += new System.EventHandler(this.button16Load_Click);
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.SystemColors.Control;
            this.panel15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel15.Controls.Add(this.textBox15);
            this.panel15.Controls.Add(this.button15Load);
            this.panel15.Location = new System.Drawing.Point(638, 13);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(168, 62);
            this.panel15.TabIndex = 0;
            // 
            // textBox15
            // 
            this.textBox15.BackColor = System.Drawing.SystemColors.Control;
            this.textBox15.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox15.Location = new System.Drawing.Point(2, 28);
            this.textBox15.Multiline = true;
            this.textBox15.Name = "textBox15";
            this.textBox15.ReadOnly = true;
            this.textBox15.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox15.Size = new System.Drawing.Size(165, 30);
            this.textBox15.TabIndex = 2;
            this.textBox15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button15Load
            // 
            this.button15Load.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button15Load.Location = new System.Drawing.Point(2, 3);
            this.button15Load.Name = "button15Load";
            this.button15Load.Size = new System.Drawing.Size(106, 23);
            this.button15Load.TabIndex = 0;
            this.button15Load.TabStop = false;
            this.button15Load.Text = "Загрузить №15";
            this.toolTip1.SetToolTip(this.button15Load, "Загрузить файл с ответом на задание №15");
            this.button15Load.UseVisualStyleBackColor = true;
            this.button15Load.Click += new System.EventHandler(this.button15Load_Click);
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.SystemColors.Control;
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Controls.Add(this.textBox14);
            this.panel14.Controls.Add(this.button14Refused);
            this.panel14.Controls.Add(this.button14Load);
            this.panel14.Location = new System.Drawing.Point(467, 13);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(168, 62);
            this.panel14.TabIndex = 0;
            // 
            // textBox14
            // 
            this.textBox14.BackColor = System.Drawing.SystemColors.Control;
            this.textBox14.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox14.Location = new System.Drawing.Point(2, 28);
            this.textBox14.Multiline = true;
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox14.Size = new System.Drawing.Size(161, 30);
            this.textBox14.TabIndex = 1;
            this.textBox14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button14Refused
            // 
            this.button14Refused.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button14Refused.Location = new System.Drawing.Point(112, 3);
            this.button14Refused.Name = "button14Refused";
            this.button14Refused.Size = new System.Drawing.Size(53, 23);
            this.button14Refused.TabIndex = 0;
            this.button14Refused.TabStop = false;
            this.button14Refused.Text = "Отказ";
            this.toolTip1.SetToolTip(this.button14Refused, "Участник не приступал к заданию №14");
            this.button14Refused.UseVisualStyleBackColor = true;
            this.button14Refused.Click += new System.EventHandler(this.button14Refused_Click);
            // 
            // button14Load
            // 
            this.button14Load.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button14Load.Location = new System.Drawing.Point(2, 3);
            this.button14Load.Name = "button14Load";
            this.button14Load.Size = new System.Drawing.Size(105, 23);
            this.button14Load.TabIndex = 0;
            this.button14Load.TabStop = false;
            this.button14Load.Text = "Загрузить №14";
            this.toolTip1.SetToolTip(this.button14Load, "Загрузить файл с ответом на задание №14");
            this.button14Load.UseVisualStyleBackColor = true;
            this.button14Load.Click += new System.EventHandler(this.button14Load_Click);
            // 
            // labelTaskName
            // 
            this.labelTaskName.AutoSize = true;
            this.labelTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTaskName.ForeColor = System.Drawing.Color.Firebrick;
            this.labelTaskName.Location = new System.Drawing.Point(7, 31);
            this.labelTaskName.Name = "labelTaskName";
            this.labelTaskName.Size = new System.Drawing.Size(140, 24);
            this.labelTaskName.TabIndex = 0;
            this.labelTaskName.Text = "0000000000000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(20, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Комплект № ";
            // 
            // button16Refused
            // 
            this.button16Refused.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button16Refused.ForeColor = System.Drawing.Color.Black;
            this.button16Refused.Location = new System.Drawing.Point(111, 3);
            this.button16Refused.Name = "button16Refused";
            this.button16Refused.Size = new System.Drawing.Size(53, 23);
            this.button16Refused.TabIndex = 4;
            this.button16Refused.TabStop = false;
            this.button16Refused.Text = "Отказ";
            this.toolTip1.SetToolTip(this.button16Refused, "Участник не приступал к заданию №16");
            this.button16Refused.UseVisualStyleBackColor = true;
            this.button16Refused.Click += new System.EventHandler(this.button16Refused_Click);
            // 
            // ucTaskPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.groupBox1);
            this.Name = "ucTaskPanel";
            this.Size = new System.Drawing.Size(1000, 82);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel132.ResumeLayout(false);
            this.panel132.PerformLayout();
            this.panel131.ResumeLayout(false);
            this.panel131.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelete)).EndInit();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button14Load;
        private System.Windows.Forms.Button button15Load;
        private System.Windows.Forms.Label labelTaskName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Button button15Refused;
        private System.Windows.Forms.Button button14Refused;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox pictureBoxDelete;
        private System.Windows.Forms.Button buttonKimRefused;
        private System.Windows.Forms.Button button16Load;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.Button button13Refused;
        private System.Windows.Forms.Panel panel132;
        private System.Windows.Forms.TextBox textBox132;
        private System.Windows.Forms.Button button132Load;
        private System.Windows.Forms.Panel panel131;
        private System.Windows.Forms.TextBox textBox131;
        private System.Windows.Forms.Button button131Load;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button16Refused;
    }
}
