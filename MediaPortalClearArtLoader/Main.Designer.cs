namespace MediaPortalClearArtLoader
{
    partial class Main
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
            this.cmdBrowseForOutputDir = new System.Windows.Forms.Button();
            this.txtOutputDir = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdDownload = new System.Windows.Forms.Button();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMultipleImages = new System.Windows.Forms.ComboBox();
            this.cmdPauseProcessing = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pbProcessingProgress = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.cbImageType = new System.Windows.Forms.ComboBox();
            this.cbOverrideExisting = new System.Windows.Forms.CheckBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbMissingReport = new System.Windows.Forms.CheckBox();
            this.ttFileName = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbUseFanartTv = new System.Windows.Forms.CheckBox();
            this.cbUseXBMCStuff = new System.Windows.Forms.CheckBox();
            this.cbSaveSettingsOnExit = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdBrowseForOutputDir
            // 
            this.cmdBrowseForOutputDir.Location = new System.Drawing.Point(379, 4);
            this.cmdBrowseForOutputDir.Name = "cmdBrowseForOutputDir";
            this.cmdBrowseForOutputDir.Size = new System.Drawing.Size(75, 23);
            this.cmdBrowseForOutputDir.TabIndex = 16;
            this.cmdBrowseForOutputDir.Text = "Browse";
            this.cmdBrowseForOutputDir.UseVisualStyleBackColor = true;
            this.cmdBrowseForOutputDir.Click += new System.EventHandler(this.cmdBrowseForOutputDir_Click);
            // 
            // txtOutputDir
            // 
            this.txtOutputDir.Location = new System.Drawing.Point(104, 7);
            this.txtOutputDir.Name = "txtOutputDir";
            this.txtOutputDir.Size = new System.Drawing.Size(269, 20);
            this.txtOutputDir.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Output Folder:";
            // 
            // cmdDownload
            // 
            this.cmdDownload.Location = new System.Drawing.Point(27, 391);
            this.cmdDownload.Name = "cmdDownload";
            this.cmdDownload.Size = new System.Drawing.Size(503, 23);
            this.cmdDownload.TabIndex = 9;
            this.cmdDownload.Text = "Process Database";
            this.cmdDownload.UseVisualStyleBackColor = true;
            this.cmdDownload.Click += new System.EventHandler(this.cmdDownload_Click);
            // 
            // lbLog
            // 
            this.lbLog.FormattingEnabled = true;
            this.lbLog.Location = new System.Drawing.Point(27, 147);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(637, 238);
            this.lbLog.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "When more then one image:";
            // 
            // cbMultipleImages
            // 
            this.cbMultipleImages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMultipleImages.FormattingEnabled = true;
            this.cbMultipleImages.Items.AddRange(new object[] {
            "Choose manually",
            "Pick first item",
            "Pick random item",
            "Load all items"});
            this.cbMultipleImages.Location = new System.Drawing.Point(171, 61);
            this.cbMultipleImages.Name = "cbMultipleImages";
            this.cbMultipleImages.Size = new System.Drawing.Size(121, 21);
            this.cbMultipleImages.TabIndex = 19;
            // 
            // cmdPauseProcessing
            // 
            this.cmdPauseProcessing.Location = new System.Drawing.Point(544, 147);
            this.cmdPauseProcessing.Name = "cmdPauseProcessing";
            this.cmdPauseProcessing.Size = new System.Drawing.Size(53, 23);
            this.cmdPauseProcessing.TabIndex = 20;
            this.cmdPauseProcessing.Text = "Pause";
            this.cmdPauseProcessing.UseVisualStyleBackColor = true;
            this.cmdPauseProcessing.Visible = false;
            this.cmdPauseProcessing.Click += new System.EventHandler(this.cmdPauseProcessing_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(603, 147);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(53, 23);
            this.cmdCancel.TabIndex = 20;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Visible = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // pbProcessingProgress
            // 
            this.pbProcessingProgress.Location = new System.Drawing.Point(27, 118);
            this.pbProcessingProgress.Name = "pbProcessingProgress";
            this.pbProcessingProgress.Size = new System.Drawing.Size(637, 23);
            this.pbProcessingProgress.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "Image type:";
            // 
            // cbImageType
            // 
            this.cbImageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImageType.FormattingEnabled = true;
            this.cbImageType.Location = new System.Drawing.Point(171, 89);
            this.cbImageType.Name = "cbImageType";
            this.cbImageType.Size = new System.Drawing.Size(121, 21);
            this.cbImageType.TabIndex = 19;
            // 
            // cbOverrideExisting
            // 
            this.cbOverrideExisting.AutoSize = true;
            this.cbOverrideExisting.Location = new System.Drawing.Point(312, 63);
            this.cbOverrideExisting.Name = "cbOverrideExisting";
            this.cbOverrideExisting.Size = new System.Drawing.Size(147, 17);
            this.cbOverrideExisting.TabIndex = 22;
            this.cbOverrideExisting.Text = "Overwrite Existing Images";
            this.cbOverrideExisting.UseVisualStyleBackColor = true;
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(104, 35);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(350, 20);
            this.txtFileName.TabIndex = 15;
            this.ttFileName.SetToolTip(this.txtFileName, "%s       Series Id\r\n%n      Series Name\r\n%i        Index (when downloading all)");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Filename:";
            // 
            // cbMissingReport
            // 
            this.cbMissingReport.AutoSize = true;
            this.cbMissingReport.Checked = true;
            this.cbMissingReport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMissingReport.Location = new System.Drawing.Point(544, 395);
            this.cbMissingReport.Name = "cbMissingReport";
            this.cbMissingReport.Size = new System.Drawing.Size(130, 17);
            this.cbMissingReport.TabIndex = 23;
            this.cbMissingReport.Text = "Create Missing-Report";
            this.cbMissingReport.UseVisualStyleBackColor = true;
            // 
            // ttFileName
            // 
            this.ttFileName.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ttFileName.ToolTipTitle = "Placeholders:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbUseFanartTv);
            this.groupBox1.Controls.Add(this.cbUseXBMCStuff);
            this.groupBox1.Location = new System.Drawing.Point(476, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(188, 98);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Grabbers";
            // 
            // cbUseFanartTv
            // 
            this.cbUseFanartTv.AutoSize = true;
            this.cbUseFanartTv.Location = new System.Drawing.Point(19, 58);
            this.cbUseFanartTv.Name = "cbUseFanartTv";
            this.cbUseFanartTv.Size = new System.Drawing.Size(69, 17);
            this.cbUseFanartTv.TabIndex = 0;
            this.cbUseFanartTv.Text = "FanartTv";
            this.cbUseFanartTv.UseVisualStyleBackColor = true;
            // 
            // cbUseXBMCStuff
            // 
            this.cbUseXBMCStuff.AutoSize = true;
            this.cbUseXBMCStuff.Location = new System.Drawing.Point(19, 27);
            this.cbUseXBMCStuff.Name = "cbUseXBMCStuff";
            this.cbUseXBMCStuff.Size = new System.Drawing.Size(78, 17);
            this.cbUseXBMCStuff.TabIndex = 0;
            this.cbUseXBMCStuff.Text = "XBMCStuff";
            this.cbUseXBMCStuff.UseVisualStyleBackColor = true;
            // 
            // cbSaveSettingsOnExit
            // 
            this.cbSaveSettingsOnExit.AutoSize = true;
            this.cbSaveSettingsOnExit.Location = new System.Drawing.Point(312, 91);
            this.cbSaveSettingsOnExit.Name = "cbSaveSettingsOnExit";
            this.cbSaveSettingsOnExit.Size = new System.Drawing.Size(127, 17);
            this.cbSaveSettingsOnExit.TabIndex = 22;
            this.cbSaveSettingsOnExit.Text = "Save Settings on Exit";
            this.cbSaveSettingsOnExit.UseVisualStyleBackColor = true;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(688, 430);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbMissingReport);
            this.Controls.Add(this.cbSaveSettingsOnExit);
            this.Controls.Add(this.cbOverrideExisting);
            this.Controls.Add(this.pbProcessingProgress);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdPauseProcessing);
            this.Controls.Add(this.cbImageType);
            this.Controls.Add(this.cbMultipleImages);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbLog);
            this.Controls.Add(this.cmdBrowseForOutputDir);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.txtOutputDir);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmdDownload);
            this.Name = "Main";
            this.Text = "ClearArt Loader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button cmdBrowseForOutputDir;
        private System.Windows.Forms.TextBox txtOutputDir;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cmdDownload;
        private System.Windows.Forms.ListBox lbLog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbMultipleImages;
        private System.Windows.Forms.Button cmdPauseProcessing;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ProgressBar pbProcessingProgress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbImageType;
        private System.Windows.Forms.CheckBox cbOverrideExisting;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbMissingReport;
        private System.Windows.Forms.ToolTip ttFileName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbUseFanartTv;
        private System.Windows.Forms.CheckBox cbUseXBMCStuff;
        private System.Windows.Forms.CheckBox cbSaveSettingsOnExit;
    }
}
