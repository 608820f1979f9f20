namespace UpdaterCs
{
    partial class InstallProgressForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelTotalTaskUpdateState;
        private System.Windows.Forms.ProgressBar progressBarTotalTask;
        private System.Windows.Forms.Label labelSingleTaskUpdateState;
        private System.Windows.Forms.ProgressBar progressBarSingleTask;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.labelTotalTaskUpdateState = new System.Windows.Forms.Label();
            this.progressBarTotalTask = new System.Windows.Forms.ProgressBar();
            this.labelSingleTaskUpdateState = new System.Windows.Forms.Label();
            this.progressBarSingleTask = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTotalTaskUpdateState
            // 
            this.labelTotalTaskUpdateState.AutoSize = true;
            this.labelTotalTaskUpdateState.Location = new System.Drawing.Point(12, 41);
            this.labelTotalTaskUpdateState.Name = "labelTotalTaskUpdateState";
            this.labelTotalTaskUpdateState.Size = new System.Drawing.Size(143, 15);
            this.labelTotalTaskUpdateState.TabIndex = 0;
            this.labelTotalTaskUpdateState.Text = "labelTotalTaskUpdateState";
            // 
            // progressBarTotalTask
            // 
            this.progressBarTotalTask.Location = new System.Drawing.Point(15, 60);
            this.progressBarTotalTask.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBarTotalTask.Name = "progressBarTotalTask";
            this.progressBarTotalTask.Size = new System.Drawing.Size(528, 29);
            this.progressBarTotalTask.TabIndex = 1;
            // 
            // labelSingleTaskUpdateState
            // 
            this.labelSingleTaskUpdateState.AutoSize = true;
            this.labelSingleTaskUpdateState.Location = new System.Drawing.Point(12, 93);
            this.labelSingleTaskUpdateState.Name = "labelSingleTaskUpdateState";
            this.labelSingleTaskUpdateState.Size = new System.Drawing.Size(150, 15);
            this.labelSingleTaskUpdateState.TabIndex = 2;
            this.labelSingleTaskUpdateState.Text = "labelSingleTaskUpdateState";
            // 
            // progressBarSingleTask
            // 
            this.progressBarSingleTask.Location = new System.Drawing.Point(15, 112);
            this.progressBarSingleTask.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBarSingleTask.Name = "progressBarSingleTask";
            this.progressBarSingleTask.Size = new System.Drawing.Size(528, 29);
            this.progressBarSingleTask.TabIndex = 3;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(456, 149);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 29);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "アップデート中です。";
            // 
            // InstallProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 182);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBarSingleTask);
            this.Controls.Add(this.labelSingleTaskUpdateState);
            this.Controls.Add(this.progressBarTotalTask);
            this.Controls.Add(this.labelTotalTaskUpdateState);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "InstallProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アップデート中です";
            this.Load += new System.EventHandler(this.InstallProgressForm_Load);
            this.Shown += new System.EventHandler(this.InstallProgressForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
