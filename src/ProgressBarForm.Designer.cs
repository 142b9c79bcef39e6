namespace AcuVis2
{
    partial class Progress
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ProgressBar progressProgressBar;
        public System.Windows.Forms.Label lblActivityDescription;
        public System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.lblActivityDescription = new System.Windows.Forms.Label();
            this.progressProgressBar = new System.Windows.Forms.ProgressBar();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblActivityDescription
            // 
            resources.ApplyResources(this.lblActivityDescription, "lblActivityDescription");
            this.lblActivityDescription.Name = "lblActivityDescription";
            // 
            // progressProgressBar
            // 
            resources.ApplyResources(this.progressProgressBar, "progressProgressBar");
            this.progressProgressBar.Name = "progressProgressBar";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // Progress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressProgressBar);
            this.Controls.Add(this.lblActivityDescription);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Progress_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
