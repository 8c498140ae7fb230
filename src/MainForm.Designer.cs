namespace TransponderReport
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
            this.components = new System.ComponentModel.Container();
            this.deviceLabel = new System.Windows.Forms.Label();
            this.deviceComboBox = new System.Windows.Forms.ComboBox();
            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.distanceTypeComboBox = new System.Windows.Forms.ComboBox();
            this.latLabel = new System.Windows.Forms.Label();
            this.latTextBox = new System.Windows.Forms.TextBox();
            this.lonLabel = new System.Windows.Forms.Label();
            this.lonTextBox = new System.Windows.Forms.TextBox();
            this.refFromAircraftCheckBox = new System.Windows.Forms.CheckBox();
            this.icaoToLogLabel = new System.Windows.Forms.Label();
            this.icaoToLogTextBox = new System.Windows.Forms.TextBox();
            this.loggingCheckBox = new System.Windows.Forms.CheckBox();
            this.reportPathLabel = new System.Windows.Forms.Label();
            this.aircraftGridView = new System.Windows.Forms.DataGridView();
            this.messagesTextBox = new System.Windows.Forms.TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.aircraftGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // deviceLabel
            // 
            this.deviceLabel.AutoSize = true;
            this.deviceLabel.Location = new System.Drawing.Point(12, 15);
            this.deviceLabel.Name = "deviceLabel";
            this.deviceLabel.Size = new System.Drawing.Size(53, 13);
            this.deviceLabel.Text = "Receiver:";
            // 
            // deviceComboBox
            // 
            this.deviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceComboBox.Location = new System.Drawing.Point(80, 12);
            this.deviceComboBox.Name = "deviceComboBox";
            this.deviceComboBox.Size = new System.Drawing.Size(260, 21);
            this.deviceComboBox.TabIndex = 0;
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(350, 11);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(75, 23);
            this.startButton.TabIndex = 1;
            this.startButton.Text = "Start";
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(431, 11);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.TabIndex = 2;
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // distanceTypeComboBox
            // 
            this.distanceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.distanceTypeComboBox.Location = new System.Drawing.Point(520, 12);
            this.distanceTypeComboBox.Name = "distanceTypeComboBox";
            this.distanceTypeComboBox.Size = new System.Drawing.Size(100, 21);
            this.distanceTypeComboBox.TabIndex = 3;
            // 
            // latLabel
            // 
            this.latLabel.AutoSize = true;
            this.latLabel.Location = new System.Drawing.Point(12, 45);
            this.latLabel.Name = "latLabel";
            this.latLabel.Size = new System.Drawing.Size(62, 13);
            this.latLabel.Text = "Ref latitude:";
            // 
            // latTextBox
            // 
            this.latTextBox.Location = new System.Drawing.Point(80, 42);
            this.latTextBox.Name = "latTextBox";
            this.latTextBox.Size = new System.Drawing.Size(80, 20);
            this.latTextBox.TabIndex = 4;
            this.latTextBox.TextChanged += new System.EventHandler(this.latTextBox_TextChanged);
            // 
            // lonLabel
            // 
            this.lonLabel.AutoSize = true;
            this.lonLabel.Location = new System.Drawing.Point(170, 45);
            this.lonLabel.Name = "lonLabel";
            this.lonLabel.Size = new System.Drawing.Size(71, 13);
            this.lonLabel.Text = "Ref longitude:";
            // 
            // lonTextBox
            // 
            this.lonTextBox.Location = new System.Drawing.Point(250, 42);
            this.lonTextBox.Name = "lonTextBox";
            this.lonTextBox.Size = new System.Drawing.Size(80, 20);
            this.lonTextBox.TabIndex = 5;
            this.lonTextBox.TextChanged += new System.EventHandler(this.lonTextBox_TextChanged);
            // 
            // refFromAircraftCheckBox
            // 
            this.refFromAircraftCheckBox.AutoSize = true;
            this.refFromAircraftCheckBox.Location = new System.Drawing.Point(350, 44);
            this.refFromAircraftCheckBox.Name = "refFromAircraftCheckBox";
            this.refFromAircraftCheckBox.Size = new System.Drawing.Size(220, 17);
            this.refFromAircraftCheckBox.TabIndex = 6;
            this.refFromAircraftCheckBox.Text = "Take reference from first airborne position";
            this.refFromAircraftCheckBox.CheckedChanged += new System.EventHandler(this.refFromAircraftCheckBox_CheckedChanged);
            // 
            // icaoToLogLabel
            // 
            this.icaoToLogLabel.AutoSize = true;
            this.icaoToLogLabel.Location = new System.Drawing.Point(12, 75);
            this.icaoToLogLabel.Name = "icaoToLogLabel";
            this.icaoToLogLabel.Size = new System.Drawing.Size(62, 13);
            this.icaoToLogLabel.Text = "ICAO to log:";
            // 
            // icaoToLogTextBox
            // 
            this.icaoToLogTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.icaoToLogTextBox.Location = new System.Drawing.Point(80, 72);
            this.icaoToLogTextBox.Name = "icaoToLogTextBox";
            this.icaoToLogTextBox.Size = new System.Drawing.Size(80, 20);
            this.icaoToLogTextBox.TabIndex = 7;
            this.icaoToLogTextBox.TextChanged += new System.EventHandler(this.icaoToLogTextBox_TextChanged);
            // 
            // loggingCheckBox
            // 
            this.loggingCheckBox.AutoSize = true;
            this.loggingCheckBox.Location = new System.Drawing.Point(170, 74);
            this.loggingCheckBox.Name = "loggingCheckBox";
            this.loggingCheckBox.Size = new System.Drawing.Size(64, 17);
            this.loggingCheckBox.TabIndex = 8;
            this.loggingCheckBox.Text = "Log it";
            this.loggingCheckBox.CheckedChanged += new System.EventHandler(this.loggingCheckBox_CheckedChanged);
            // 
            // reportPathLabel
            // 
            this.reportPathLabel.AutoSize = true;
            this.reportPathLabel.Location = new System.Drawing.Point(250, 75);
            this.reportPathLabel.Name = "reportPathLabel";
            this.reportPathLabel.Size = new System.Drawing.Size(0, 13);
            // 
            // aircraftGridView
            // 
            this.aircraftGridView.AllowUserToAddRows = false;
            this.aircraftGridView.AllowUserToDeleteRows = false;
            this.aircraftGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.aircraftGridView.Location = new System.Drawing.Point(12, 100);
            this.aircraftGridView.Name = "aircraftGridView";
            this.aircraftGridView.ReadOnly = true;
            this.aircraftGridView.Size = new System.Drawing.Size(960, 400);
            this.aircraftGridView.TabIndex = 9;
            // 
            // messagesTextBox
            // 
            this.messagesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messagesTextBox.Location = new System.Drawing.Point(12, 510);
            this.messagesTextBox.Multiline = true;
            this.messagesTextBox.Name = "messagesTextBox";
            this.messagesTextBox.ReadOnly = true;
            this.messagesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messagesTextBox.Size = new System.Drawing.Size(960, 140);
            this.messagesTextBox.TabIndex = 10;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.deviceLabel);
            this.Controls.Add(this.deviceComboBox);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.distanceTypeComboBox);
            this.Controls.Add(this.latLabel);
            this.Controls.Add(this.latTextBox);
            this.Controls.Add(this.lonLabel);
            this.Controls.Add(this.lonTextBox);
            this.Controls.Add(this.refFromAircraftCheckBox);
            this.Controls.Add(this.icaoToLogLabel);
            this.Controls.Add(this.icaoToLogTextBox);
            this.Controls.Add(this.loggingCheckBox);
            this.Controls.Add(this.reportPathLabel);
            this.Controls.Add(this.aircraftGridView);
            this.Controls.Add(this.messagesTextBox);
            this.Name = "MainForm";
            this.Text = "TransponderReport";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.aircraftGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label deviceLabel;
        internal System.Windows.Forms.ComboBox deviceComboBox;
        internal System.Windows.Forms.Button startButton;
        internal System.Windows.Forms.Button stopButton;
        internal System.Windows.Forms.ComboBox distanceTypeComboBox;
        private System.Windows.Forms.Label latLabel;
        internal System.Windows.Forms.TextBox latTextBox;
        private System.Windows.Forms.Label lonLabel;
        internal System.Windows.Forms.TextBox lonTextBox;
        internal System.Windows.Forms.CheckBox refFromAircraftCheckBox;
        private System.Windows.Forms.Label icaoToLogLabel;
        internal System.Windows.Forms.TextBox icaoToLogTextBox;
        internal System.Windows.Forms.CheckBox loggingCheckBox;
        internal System.Windows.Forms.Label reportPathLabel;
        internal System.Windows.Forms.DataGridView aircraftGridView;
        internal System.Windows.Forms.TextBox messagesTextBox;
        private System.Windows.Forms.Timer refreshTimer;
    }
}
