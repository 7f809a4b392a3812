namespace Demo
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.deviceLabel = new System.Windows.Forms.Label();
            this.deviceComboBox = new System.Windows.Forms.ComboBox();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.captureTabPage = new System.Windows.Forms.TabPage();
            this.captureButton = new System.Windows.Forms.Button();
            this.enrollTabPage = new System.Windows.Forms.TabPage();
            this.userIdLabel = new System.Windows.Forms.Label();
            this.userIdTextBox = new System.Windows.Forms.TextBox();
            this.firstNameLabel = new System.Windows.Forms.Label();
            this.firstNameTextBox = new System.Windows.Forms.TextBox();
            this.lastNameLabel = new System.Windows.Forms.Label();
            this.lastNameTextBox = new System.Windows.Forms.TextBox();
            this.fingerLabel = new System.Windows.Forms.Label();
            this.fingerComboBox = new System.Windows.Forms.ComboBox();
            this.enrollButton = new System.Windows.Forms.Button();
            this.verifyTabPage = new System.Windows.Forms.TabPage();
            this.enrolledLabel = new System.Windows.Forms.Label();
            this.enrolledComboBox = new System.Windows.Forms.ComboBox();
            this.verifyLevelLabel = new System.Windows.Forms.Label();
            this.verifyLevelComboBox = new System.Windows.Forms.ComboBox();
            this.verifyButton = new System.Windows.Forms.Button();
            this.identifyTabPage = new System.Windows.Forms.TabPage();
            this.identifyLevelLabel = new System.Windows.Forms.Label();
            this.identifyLevelComboBox = new System.Windows.Forms.ComboBox();
            this.identifyButton = new System.Windows.Forms.Button();
            this.fingerPictureBox = new System.Windows.Forms.PictureBox();
            this.qualityLabel = new System.Windows.Forms.Label();
            this.resultPictureBox = new System.Windows.Forms.PictureBox();
            this.resultLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.mainTabControl.SuspendLayout();
            this.captureTabPage.SuspendLayout();
            this.enrollTabPage.SuspendLayout();
            this.verifyTabPage.SuspendLayout();
            this.identifyTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new System.Drawing.Point(12, 12);
            this.logoPictureBox.Size = new System.Drawing.Size(165, 30);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.Image = global::Demo.Properties.Resources.logo_165X30;
            this.logoPictureBox.Name = "logoPictureBox";
            // 
            // deviceLabel
            // 
            this.deviceLabel.Location = new System.Drawing.Point(200, 18);
            this.deviceLabel.AutoSize = true;
            this.deviceLabel.Text = "Reader";
            this.deviceLabel.Name = "deviceLabel";
            // 
            // deviceComboBox
            // 
            this.deviceComboBox.Location = new System.Drawing.Point(250, 15);
            this.deviceComboBox.Size = new System.Drawing.Size(338, 21);
            this.deviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceComboBox.DisplayMember = "Name";
            this.deviceComboBox.SelectedIndexChanged += new System.EventHandler(this.deviceComboBox_SelectedIndexChanged);
            this.deviceComboBox.Name = "deviceComboBox";
            // 
            // mainTabControl
            // 
            this.mainTabControl.TabPages.Add(this.captureTabPage);
            this.mainTabControl.TabPages.Add(this.enrollTabPage);
            this.mainTabControl.TabPages.Add(this.verifyTabPage);
            this.mainTabControl.TabPages.Add(this.identifyTabPage);
            this.mainTabControl.Location = new System.Drawing.Point(12, 50);
            this.mainTabControl.Size = new System.Drawing.Size(340, 180);
            this.mainTabControl.Name = "mainTabControl";
            // 
            // captureTabPage
            // 
            this.captureTabPage.Controls.Add(this.captureButton);
            this.captureTabPage.Text = "Capture";
            this.captureTabPage.Name = "captureTabPage";
            // 
            // captureButton
            // 
            this.captureButton.Location = new System.Drawing.Point(8, 8);
            this.captureButton.Size = new System.Drawing.Size(90, 25);
            this.captureButton.Text = "Capture";
            this.captureButton.Click += new System.EventHandler(this.captureButton_Click);
            this.captureButton.Name = "captureButton";
            // 
            // enrollTabPage
            // 
            this.enrollTabPage.Controls.Add(this.userIdLabel);
            this.enrollTabPage.Controls.Add(this.userIdTextBox);
            this.enrollTabPage.Controls.Add(this.firstNameLabel);
            this.enrollTabPage.Controls.Add(this.firstNameTextBox);
            this.enrollTabPage.Controls.Add(this.lastNameLabel);
            this.enrollTabPage.Controls.Add(this.lastNameTextBox);
            this.enrollTabPage.Controls.Add(this.fingerLabel);
            this.enrollTabPage.Controls.Add(this.fingerComboBox);
            this.enrollTabPage.Controls.Add(this.enrollButton);
            this.enrollTabPage.Text = "Enroll";
            this.enrollTabPage.Name = "enrollTabPage";
            // 
            // userIdLabel
            // 
            this.userIdLabel.Location = new System.Drawing.Point(8, 11);
            this.userIdLabel.AutoSize = true;
            this.userIdLabel.Text = "User id";
            this.userIdLabel.Name = "userIdLabel";
            // 
            // userIdTextBox
            // 
            this.userIdTextBox.Location = new System.Drawing.Point(100, 8);
            this.userIdTextBox.Size = new System.Drawing.Size(120, 20);
            this.userIdTextBox.MaxLength = 10;
            this.userIdTextBox.Name = "userIdTextBox";
            // 
            // firstNameLabel
            // 
            this.firstNameLabel.Location = new System.Drawing.Point(8, 39);
            this.firstNameLabel.AutoSize = true;
            this.firstNameLabel.Text = "First name";
            this.firstNameLabel.Name = "firstNameLabel";
            // 
            // firstNameTextBox
            // 
            this.firstNameTextBox.Location = new System.Drawing.Point(100, 36);
            this.firstNameTextBox.Size = new System.Drawing.Size(210, 20);
            this.firstNameTextBox.MaxLength = 20;
            this.firstNameTextBox.Name = "firstNameTextBox";
            // 
            // lastNameLabel
            // 
            this.lastNameLabel.Location = new System.Drawing.Point(8, 67);
            this.lastNameLabel.AutoSize = true;
            this.lastNameLabel.Text = "Last name";
            this.lastNameLabel.Name = "lastNameLabel";
            // 
            // lastNameTextBox
            // 
            this.lastNameTextBox.Location = new System.Drawing.Point(100, 64);
            this.lastNameTextBox.Size = new System.Drawing.Size(210, 20);
            this.lastNameTextBox.MaxLength = 20;
            this.lastNameTextBox.Name = "lastNameTextBox";
            // 
            // fingerLabel
            // 
            this.fingerLabel.Location = new System.Drawing.Point(8, 95);
            this.fingerLabel.AutoSize = true;
            this.fingerLabel.Text = "Finger";
            this.fingerLabel.Name = "fingerLabel";
            // 
            // fingerComboBox
            // 
            this.fingerComboBox.Location = new System.Drawing.Point(100, 92);
            this.fingerComboBox.Size = new System.Drawing.Size(210, 21);
            this.fingerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fingerComboBox.Name = "fingerComboBox";
            // 
            // enrollButton
            // 
            this.enrollButton.Location = new System.Drawing.Point(100, 122);
            this.enrollButton.Size = new System.Drawing.Size(90, 25);
            this.enrollButton.Text = "Enroll";
            this.enrollButton.Click += new System.EventHandler(this.enrollButton_Click);
            this.enrollButton.Name = "enrollButton";
            // 
            // verifyTabPage
            // 
            this.verifyTabPage.Controls.Add(this.enrolledLabel);
            this.verifyTabPage.Controls.Add(this.enrolledComboBox);
            this.verifyTabPage.Controls.Add(this.verifyLevelLabel);
            this.verifyTabPage.Controls.Add(this.verifyLevelComboBox);
            this.verifyTabPage.Controls.Add(this.verifyButton);
            this.verifyTabPage.Text = "Verify";
            this.verifyTabPage.Name = "verifyTabPage";
            // 
            // enrolledLabel
            // 
            this.enrolledLabel.Location = new System.Drawing.Point(8, 11);
            this.enrolledLabel.AutoSize = true;
            this.enrolledLabel.Text = "Enrolled finger";
            this.enrolledLabel.Name = "enrolledLabel";
            // 
            // enrolledComboBox
            // 
            this.enrolledComboBox.Location = new System.Drawing.Point(100, 8);
            this.enrolledComboBox.Size = new System.Drawing.Size(210, 21);
            this.enrolledComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enrolledComboBox.Name = "enrolledComboBox";
            // 
            // verifyLevelLabel
            // 
            this.verifyLevelLabel.Location = new System.Drawing.Point(8, 39);
            this.verifyLevelLabel.AutoSize = true;
            this.verifyLevelLabel.Text = "Security level";
            this.verifyLevelLabel.Name = "verifyLevelLabel";
            // 
            // verifyLevelComboBox
            // 
            this.verifyLevelComboBox.Location = new System.Drawing.Point(100, 36);
            this.verifyLevelComboBox.Size = new System.Drawing.Size(60, 21);
            this.verifyLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.verifyLevelComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.verifyLevelComboBox.Name = "verifyLevelComboBox";
            // 
            // verifyButton
            // 
            this.verifyButton.Location = new System.Drawing.Point(100, 66);
            this.verifyButton.Size = new System.Drawing.Size(90, 25);
            this.verifyButton.Text = "Verify";
            this.verifyButton.Click += new System.EventHandler(this.verifyButton_Click);
            this.verifyButton.Name = "verifyButton";
            // 
            // identifyTabPage
            // 
            this.identifyTabPage.Controls.Add(this.identifyLevelLabel);
            this.identifyTabPage.Controls.Add(this.identifyLevelComboBox);
            this.identifyTabPage.Controls.Add(this.identifyButton);
            this.identifyTabPage.Text = "Identify";
            this.identifyTabPage.Name = "identifyTabPage";
            // 
            // identifyLevelLabel
            // 
            this.identifyLevelLabel.Location = new System.Drawing.Point(8, 11);
            this.identifyLevelLabel.AutoSize = true;
            this.identifyLevelLabel.Text = "Security level";
            this.identifyLevelLabel.Name = "identifyLevelLabel";
            // 
            // identifyLevelComboBox
            // 
            this.identifyLevelComboBox.Location = new System.Drawing.Point(100, 8);
            this.identifyLevelComboBox.Size = new System.Drawing.Size(60, 21);
            this.identifyLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.identifyLevelComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.identifyLevelComboBox.Name = "identifyLevelComboBox";
            // 
            // identifyButton
            // 
            this.identifyButton.Location = new System.Drawing.Point(100, 38);
            this.identifyButton.Size = new System.Drawing.Size(90, 25);
            this.identifyButton.Text = "Identify";
            this.identifyButton.Click += new System.EventHandler(this.identifyButton_Click);
            this.identifyButton.Name = "identifyButton";
            // 
            // fingerPictureBox
            // 
            this.fingerPictureBox.Location = new System.Drawing.Point(360, 50);
            this.fingerPictureBox.Size = new System.Drawing.Size(128, 180);
            this.fingerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.fingerPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fingerPictureBox.Name = "fingerPictureBox";
            // 
            // qualityLabel
            // 
            this.qualityLabel.Location = new System.Drawing.Point(360, 235);
            this.qualityLabel.AutoSize = true;
            this.qualityLabel.Text = "";
            this.qualityLabel.Name = "qualityLabel";
            // 
            // resultPictureBox
            // 
            this.resultPictureBox.Location = new System.Drawing.Point(500, 50);
            this.resultPictureBox.Size = new System.Drawing.Size(32, 32);
            this.resultPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.resultPictureBox.Name = "resultPictureBox";
            // 
            // resultLabel
            // 
            this.resultLabel.Location = new System.Drawing.Point(12, 240);
            this.resultLabel.Size = new System.Drawing.Size(340, 40);
            this.resultLabel.Text = "";
            this.resultLabel.Name = "resultLabel";
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 285);
            this.messageLabel.Size = new System.Drawing.Size(576, 45);
            this.messageLabel.Text = "";
            this.messageLabel.Name = "messageLabel";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 340);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.deviceLabel);
            this.Controls.Add(this.deviceComboBox);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.fingerPictureBox);
            this.Controls.Add(this.qualityLabel);
            this.Controls.Add(this.resultPictureBox);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "TrustFinger Demo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.mainTabControl.ResumeLayout(false);
            this.captureTabPage.ResumeLayout(false);
            this.captureTabPage.PerformLayout();
            this.enrollTabPage.ResumeLayout(false);
            this.enrollTabPage.PerformLayout();
            this.verifyTabPage.ResumeLayout(false);
            this.verifyTabPage.PerformLayout();
            this.identifyTabPage.ResumeLayout(false);
            this.identifyTabPage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.Label deviceLabel;
        private System.Windows.Forms.ComboBox deviceComboBox;
        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage captureTabPage;
        private System.Windows.Forms.Button captureButton;
        private System.Windows.Forms.TabPage enrollTabPage;
        private System.Windows.Forms.Label userIdLabel;
        private System.Windows.Forms.TextBox userIdTextBox;
        private System.Windows.Forms.Label firstNameLabel;
        private System.Windows.Forms.TextBox firstNameTextBox;
        private System.Windows.Forms.Label lastNameLabel;
        private System.Windows.Forms.TextBox lastNameTextBox;
        private System.Windows.Forms.Label fingerLabel;
        private System.Windows.Forms.ComboBox fingerComboBox;
        private System.Windows.Forms.Button enrollButton;
        private System.Windows.Forms.TabPage verifyTabPage;
        private System.Windows.Forms.Label enrolledLabel;
        private System.Windows.Forms.ComboBox enrolledComboBox;
        private System.Windows.Forms.Label verifyLevelLabel;
        private System.Windows.Forms.ComboBox verifyLevelComboBox;
        private System.Windows.Forms.Button verifyButton;
        private System.Windows.Forms.TabPage identifyTabPage;
        private System.Windows.Forms.Label identifyLevelLabel;
        private System.Windows.Forms.ComboBox identifyLevelComboBox;
        private System.Windows.Forms.Button identifyButton;
        private System.Windows.Forms.PictureBox fingerPictureBox;
        private System.Windows.Forms.Label qualityLabel;
        private System.Windows.Forms.PictureBox resultPictureBox;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.Label messageLabel;
    }
}
