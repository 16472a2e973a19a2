namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    partial class TargetConfigurationConnectionMapping
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Siemens.Welrator.Hmi.WinCCIDB.CSV.Views.TargetConfigurationConnectionMapping));
            this.CSVTxtGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
            this.UtfFileFormatCheckBox = new Siemens.Automation.UI.Controls.CheckBox();
            this.NewCSVFileButton = new Siemens.Automation.UI.Controls.Button();
            this.CSVFileNameLabel = new Siemens.Automation.UI.Controls.Label();
            this.CSVFileNameComboBox = new Siemens.Automation.UI.Controls.ComboBox();
            this.CSVColumnBrowserPanel = new Siemens.Automation.UI.Controls.Panel();
            this.CSVTxtGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CSVTxtGroupBox
            // 
            this.CSVTxtGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.CSVTxtGroupBox.Controls.Add(this.UtfFileFormatCheckBox);
            this.CSVTxtGroupBox.Controls.Add(this.NewCSVFileButton);
            this.CSVTxtGroupBox.Controls.Add(this.CSVFileNameLabel);
            this.CSVTxtGroupBox.Controls.Add(this.CSVFileNameComboBox);
            this.CSVTxtGroupBox.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.OnlyName;
            this.CSVTxtGroupBox.Location = new System.Drawing.Point(12, 6);
            this.CSVTxtGroupBox.Name = "CSVTxtGroupBox";
            this.CSVTxtGroupBox.Size = new System.Drawing.Size(816, 96);
            this.CSVTxtGroupBox.TabIndex = 1;
            this.CSVTxtGroupBox.TabStop = false;
            this.CSVTxtGroupBox.Text = "CSV / TXT";
            // 
            // UtfFileFormatCheckBox
            // 
            this.UtfFileFormatCheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 110, 18);
            this.UtfFileFormatCheckBox.AutoSize = true;
            this.UtfFileFormatCheckBox.Enabled = false;
            this.UtfFileFormatCheckBox.LabelLines = Siemens.Automation.UI.Controls.LabelLine.OneLine;
            this.UtfFileFormatCheckBox.Location = new System.Drawing.Point(210, 66);
            this.UtfFileFormatCheckBox.Name = "UtfFileFormatCheckBox";
            this.UtfFileFormatCheckBox.ReadOnly = false;
            this.UtfFileFormatCheckBox.Size = new System.Drawing.Size(91, 18);
            this.UtfFileFormatCheckBox.TabIndex = 3;
            this.UtfFileFormatCheckBox.Text = "UTF8 format";
            this.UtfFileFormatCheckBox.UseVisualStyleBackColor = true;
            // 
            // NewCSVFileButton
            // 
            this.NewCSVFileButton.IconDisabled = ((System.Drawing.Bitmap)(resources.GetObject("NewCSVFileButton.IconDisabled")));
            this.NewCSVFileButton.IconDown = ((System.Drawing.Bitmap)(resources.GetObject("NewCSVFileButton.IconDown")));
            this.NewCSVFileButton.IconNormal = ((System.Drawing.Bitmap)(resources.GetObject("NewCSVFileButton.IconNormal")));
            this.NewCSVFileButton.IconOver = ((System.Drawing.Bitmap)(resources.GetObject("NewCSVFileButton.IconOver")));
            this.NewCSVFileButton.Location = new System.Drawing.Point(674, 42);
            this.NewCSVFileButton.Name = "NewCSVFileButton";
            this.NewCSVFileButton.Size = new System.Drawing.Size(130, 18);
            this.NewCSVFileButton.TabIndex = 1;
            this.NewCSVFileButton.Text = "New CSV file";
            this.NewCSVFileButton.UseVisualStyleBackColor = false;
            this.NewCSVFileButton.Click += new System.EventHandler(this.NewCSVFileButton_Click);
            // 
            // CSVFileNameLabel
            // 
            this.CSVFileNameLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.OneLine;
            this.CSVFileNameLabel.Location = new System.Drawing.Point(12, 42);
            this.CSVFileNameLabel.Name = "CSVFileNameLabel";
            this.CSVFileNameLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.SingleLine;
            this.CSVFileNameLabel.Size = new System.Drawing.Size(192, 18);
            this.CSVFileNameLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Normal;
            this.CSVFileNameLabel.TabIndex = 2;
            this.CSVFileNameLabel.Text = "CSV filename:";
            this.CSVFileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CSVFileNameComboBox
            // 
            this.CSVFileNameComboBox.ComoBoxDropDownListWidth = Siemens.Automation.UI.Controls.ComboBoxDropDownListWidth.Innerwidth;
            this.CSVFileNameComboBox.DisplayContextMenu = true;
            this.CSVFileNameComboBox.FormattingEnabled = true;
            this.CSVFileNameComboBox.ImageList = null;
            this.CSVFileNameComboBox.ItemHeight = 12;
            this.CSVFileNameComboBox.Location = new System.Drawing.Point(210, 42);
            this.CSVFileNameComboBox.MaxDropDownItems = 12;
            this.CSVFileNameComboBox.MaxLength = 260;
            this.CSVFileNameComboBox.MouseHover = false;
            this.CSVFileNameComboBox.MultiLanguageText = null;
            this.CSVFileNameComboBox.Name = "CSVFileNameComboBox";
            this.CSVFileNameComboBox.PromptText = null;
            this.CSVFileNameComboBox.SeparatorsList = ((System.Collections.Generic.List<int>)(resources.GetObject("CSVFileNameComboBox.SeparatorsList")));
            this.CSVFileNameComboBox.ShowPromptText = false;
            this.CSVFileNameComboBox.ShowUnitText = false;
            this.CSVFileNameComboBox.Size = new System.Drawing.Size(458, 18);
            this.CSVFileNameComboBox.TabIndex = 1;
            this.CSVFileNameComboBox.UnitText = null;
            // 
            // CSVColumnBrowserPanel
            // 
            this.CSVColumnBrowserPanel.Location = new System.Drawing.Point(12, 114);
            this.CSVColumnBrowserPanel.Name = "CSVColumnBrowserPanel";
            this.CSVColumnBrowserPanel.Size = new System.Drawing.Size(816, 252);
            this.CSVColumnBrowserPanel.TabIndex = 2;
            // 
            // TargetConfigurationConnectionMapping
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll             = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.Controls.Add(this.CSVColumnBrowserPanel);
            this.Controls.Add(this.CSVTxtGroupBox);
            this.Name = "TargetConfigurationConnectionMapping";
            this.Size = new System.Drawing.Size(840, 371);
            this.CSVTxtGroupBox.ResumeLayout(false);
            this.CSVTxtGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
        private Siemens.Automation.UI.Controls.GroupBox CSVTxtGroupBox;
        private Siemens.Automation.UI.Controls.CheckBox UtfFileFormatCheckBox;
        private Siemens.Automation.UI.Controls.Button NewCSVFileButton;
        private Siemens.Automation.UI.Controls.Label CSVFileNameLabel;
        private Siemens.Automation.UI.Controls.ComboBox CSVFileNameComboBox;
        private Siemens.Automation.UI.Controls.Panel CSVColumnBrowserPanel;
    }
}
