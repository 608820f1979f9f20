namespace UpdaterCs
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Form1 ) );
            this.tabControlContent = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.updateContentsGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBoxApplySameVersionMode = new System.Windows.Forms.CheckBox();
            this.contentInfoTextBox = new System.Windows.Forms.RichTextBox();
            this.updateTargetGroupBox = new System.Windows.Forms.GroupBox();
            this.changeSettingPathModeButton = new System.Windows.Forms.Button();
            this.updateTargetProductPanel = new System.Windows.Forms.Panel();
            this.updateTargetSelectButton = new System.Windows.Forms.Button();
            this.updateTargetPathTextBox = new System.Windows.Forms.TextBox();
            this.updateTargetInfoShowButton = new System.Windows.Forms.Button();
            this.updateTargetCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.nextButtonPanel = new System.Windows.Forms.Panel();
            this.tabControlContent.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.updateContentsGroupBox.SuspendLayout();
            this.updateTargetGroupBox.SuspendLayout();
            this.updateTargetProductPanel.SuspendLayout();
            this.nextButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlContent
            // 
            this.tabControlContent.Controls.Add(this.tabPage1);
            this.tabControlContent.Location = new System.Drawing.Point(12, 12);
            this.tabControlContent.Name = "tabControlContent";
            this.tabControlContent.SelectedIndex = 0;
            this.tabControlContent.Size = new System.Drawing.Size(830, 428);
            this.tabControlContent.TabIndex = 0;
            this.tabControlContent.SelectedIndexChanged += new System.EventHandler(this.tabControlContent_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(822, 400);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Controls.Add(this.updateContentsGroupBox);
            this.panel1.Controls.Add(this.updateTargetGroupBox);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(822, 400);
            this.panel1.TabIndex = 1;
            this.panel1.TabStop = true;
            // 
            // updateContentsGroupBox
            // 
            this.updateContentsGroupBox.Controls.Add(this.checkBoxApplySameVersionMode);
            this.updateContentsGroupBox.Controls.Add(this.contentInfoTextBox);
            this.updateContentsGroupBox.Location = new System.Drawing.Point(277, 6);
            this.updateContentsGroupBox.Name = "updateContentsGroupBox";
            this.updateContentsGroupBox.Size = new System.Drawing.Size(539, 388);
            this.updateContentsGroupBox.TabIndex = 3;
            this.updateContentsGroupBox.TabStop = false;
            this.updateContentsGroupBox.Text = "アップデート内容";
            // 
            // checkBoxApplySameVersionMode
            // 
            this.checkBoxApplySameVersionMode.AutoSize = true;
            this.checkBoxApplySameVersionMode.Location = new System.Drawing.Point(334, 366);
            this.checkBoxApplySameVersionMode.Name = "checkBoxApplySameVersionMode";
            this.checkBoxApplySameVersionMode.Size = new System.Drawing.Size(199, 19);
            this.checkBoxApplySameVersionMode.TabIndex = 3;
            this.checkBoxApplySameVersionMode.Text = "同じバージョンのファイルを再適用する";
            this.checkBoxApplySameVersionMode.UseVisualStyleBackColor = true;
            this.checkBoxApplySameVersionMode.CheckedChanged += new System.EventHandler(this.checkBoxApplySameVersionMode_CheckedChanged);
            // 
            // contentInfoTextBox
            // 
            this.contentInfoTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.contentInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.contentInfoTextBox.Location = new System.Drawing.Point(7, 22);
            this.contentInfoTextBox.Name = "contentInfoTextBox";
            this.contentInfoTextBox.ReadOnly = true;
            this.contentInfoTextBox.Size = new System.Drawing.Size(526, 360);
            this.contentInfoTextBox.TabIndex = 2;
            this.contentInfoTextBox.TabStop = false;
            this.contentInfoTextBox.Text = "contentInfoTextBox";
            this.contentInfoTextBox.WordWrap = false;
            // 
            // updateTargetGroupBox
            // 
            this.updateTargetGroupBox.Controls.Add(this.changeSettingPathModeButton);
            this.updateTargetGroupBox.Controls.Add(this.updateTargetProductPanel);
            this.updateTargetGroupBox.Location = new System.Drawing.Point(3, 6);
            this.updateTargetGroupBox.Name = "updateTargetGroupBox";
            this.updateTargetGroupBox.Size = new System.Drawing.Size(268, 388);
            this.updateTargetGroupBox.TabIndex = 1;
            this.updateTargetGroupBox.TabStop = false;
            this.updateTargetGroupBox.Text = "アップデート対象";
            // 
            // changeSettingPathModeButton
            // 
            this.changeSettingPathModeButton.Location = new System.Drawing.Point(180, 359);
            this.changeSettingPathModeButton.Name = "changeSettingPathModeButton";
            this.changeSettingPathModeButton.Size = new System.Drawing.Size(82, 23);
            this.changeSettingPathModeButton.TabIndex = 200;
            this.changeSettingPathModeButton.Text = "パス設定";
            this.changeSettingPathModeButton.UseVisualStyleBackColor = true;
            this.changeSettingPathModeButton.Click += new System.EventHandler(this.changeSettingPathModeButton_Click);
            // 
            // updateTargetProductPanel
            // 
            this.updateTargetProductPanel.Controls.Add(this.updateTargetSelectButton);
            this.updateTargetProductPanel.Controls.Add(this.updateTargetPathTextBox);
            this.updateTargetProductPanel.Controls.Add(this.updateTargetInfoShowButton);
            this.updateTargetProductPanel.Controls.Add(this.updateTargetCheckBox);
            this.updateTargetProductPanel.Location = new System.Drawing.Point(6, 22);
            this.updateTargetProductPanel.Name = "updateTargetProductPanel";
            this.updateTargetProductPanel.Size = new System.Drawing.Size(801, 43);
            this.updateTargetProductPanel.TabIndex = 1;
            // 
            // updateTargetSelectButton
            // 
            this.updateTargetSelectButton.Location = new System.Drawing.Point(770, 9);
            this.updateTargetSelectButton.Name = "updateTargetSelectButton";
            this.updateTargetSelectButton.Size = new System.Drawing.Size(28, 23);
            this.updateTargetSelectButton.TabIndex = 115;
            this.updateTargetSelectButton.Text = "...";
            this.updateTargetSelectButton.UseVisualStyleBackColor = true;
            this.updateTargetSelectButton.Click += new System.EventHandler(this.updateTargetSelectButton_Click);
            // 
            // updateTargetPathTextBox
            // 
            this.updateTargetPathTextBox.Location = new System.Drawing.Point(285, 10);
            this.updateTargetPathTextBox.Name = "updateTargetPathTextBox";
            this.updateTargetPathTextBox.ReadOnly = true;
            this.updateTargetPathTextBox.Size = new System.Drawing.Size(479, 23);
            this.updateTargetPathTextBox.TabIndex = 0;
            this.updateTargetPathTextBox.TabStop = false;
            // 
            // updateTargetInfoShowButton
            // 
            this.updateTargetInfoShowButton.Location = new System.Drawing.Point(183, 9);
            this.updateTargetInfoShowButton.Name = "updateTargetInfoShowButton";
            this.updateTargetInfoShowButton.Size = new System.Drawing.Size(75, 23);
            this.updateTargetInfoShowButton.TabIndex = 111;
            this.updateTargetInfoShowButton.Text = "詳細 ->";
            this.updateTargetInfoShowButton.UseVisualStyleBackColor = true;
            this.updateTargetInfoShowButton.Click += new System.EventHandler(this.updateTargetInfoShowButton_Click);
            // 
            // updateTargetCheckBox
            // 
            this.updateTargetCheckBox.Location = new System.Drawing.Point(3, 3);
            this.updateTargetCheckBox.Name = "updateTargetCheckBox";
            this.updateTargetCheckBox.Size = new System.Drawing.Size(178, 36);
            this.updateTargetCheckBox.TabIndex = 110;
            this.updateTargetCheckBox.Text = "CUSTOM ORDER MAID3D 2.5";
            this.updateTargetCheckBox.UseVisualStyleBackColor = false;
            this.updateTargetCheckBox.CheckedChanged += new System.EventHandler(this.updateTargetCheckBox_CheckedChanged);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(84, 4);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 301;
            this.buttonNext.Text = "次へ";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(3, 4);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 300;
            this.buttonBack.Text = "終了";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // nextButtonPanel
            // 
            this.nextButtonPanel.Controls.Add(this.buttonNext);
            this.nextButtonPanel.Controls.Add(this.buttonBack);
            this.nextButtonPanel.Location = new System.Drawing.Point(684, 446);
            this.nextButtonPanel.Name = "nextButtonPanel";
            this.nextButtonPanel.Size = new System.Drawing.Size(168, 37);
            this.nextButtonPanel.TabIndex = 302;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(854, 481);
            this.Controls.Add(this.nextButtonPanel);
            this.Controls.Add(this.tabControlContent);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControlContent.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.updateContentsGroupBox.ResumeLayout(false);
            this.updateContentsGroupBox.PerformLayout();
            this.updateTargetGroupBox.ResumeLayout(false);
            this.updateTargetProductPanel.ResumeLayout(false);
            this.updateTargetProductPanel.PerformLayout();
            this.nextButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlContent;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox updateTargetGroupBox;
        private System.Windows.Forms.Panel updateTargetProductPanel;
        private System.Windows.Forms.Button updateTargetSelectButton;
        private System.Windows.Forms.TextBox updateTargetPathTextBox;
        private System.Windows.Forms.Button updateTargetInfoShowButton;
        private System.Windows.Forms.CheckBox updateTargetCheckBox;
        private System.Windows.Forms.RichTextBox contentInfoTextBox;
        private System.Windows.Forms.GroupBox updateContentsGroupBox;
        private System.Windows.Forms.CheckBox checkBoxApplySameVersionMode;
        private System.Windows.Forms.Button changeSettingPathModeButton;
        private System.Windows.Forms.Panel nextButtonPanel;
    }
}
