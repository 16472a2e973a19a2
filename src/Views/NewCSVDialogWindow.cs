/*
 * A modal dialog that lets the user build an ordered list of CSV column names, pick ANSI or UTF-8
 * and a file name, and then writes a new file holding just the header line. It finds the target
 * folder through the consumer object linked to the grandparent of the supplied core object. The
 * add, remove, up and down handlers keep each list entry in the form "number:   name" and renumber
 * or swap the names so the numbers stay 1..n. Every change to the file name or the column count
 * re-applies the same check that enables the create button. On a successful write, the consumer's
 * file name and path properties are updated and the dialog closes with OK.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
	internal class NewCSVDialogWindow : Siemens.Automation.UI.Controls.DialogWindow
	{
		/// <summary>
		/// Shared by every instance and reset to 0 by each constructor; it counts Add clicks (not
		/// list entries) and numbers the default column names.
		/// </summary>
		private static int s_Counter;

		/// <summary>
		/// Selected list index, recorded at the start of each remove, up or down click.
		/// </summary>
		private int m_Itemindex;

		/// <summary>
		/// Only ever "ANSI" or "UTF-8"; it decides both the three-byte prefix and the writer's
		/// encoding in CreateButton_Click.
		/// </summary>
		private string m_EncodingFileFormat = "ANSI";

		/// <summary>
		/// Its grandparent is the object whose linked consumer supplies the target folder.
		/// </summary>
		private ICoreObject m_CoreObject;

		private System.ComponentModel.IContainer components = null;

		private Siemens.Automation.UI.Controls.Label ColumnsLabel;

		private Siemens.Automation.UI.Controls.Button DownButton;

		private Siemens.Automation.UI.Controls.ComboBox EncodingComboBox;

		private Siemens.Automation.UI.Controls.Button UpButton;

		private Siemens.Automation.UI.Controls.Label EncodingLabel;

		private Siemens.Automation.UI.Controls.Button RemoveButton;

		private Siemens.Automation.UI.Controls.TextBox FileNameTextBox;

		private Siemens.Automation.UI.Controls.Button AddButton;

		private Siemens.Automation.UI.Controls.Label FileNameLabel;

		private Siemens.Automation.UI.Controls.ListBox ColumnListBox;

		private Siemens.Automation.UI.Controls.TextBox ColumnNameTextBox;

		private Siemens.Automation.UI.Controls.Label ColumnNameLabel;

		public NewCSVDialogWindow(ICoreObject coreObject, IWorkingContext workingContext) : base()
		{
			// With a null argument the constructor stops here, so no create or cancel handler is
			// attached and m_CoreObject stays null.
			this.InitializeComponent();
			base.ShowAcknowledgeArea = true;
			if (coreObject == null || workingContext == null)
			{
				return;
			}
			this.m_CoreObject = coreObject;
			// Index 0 is "ANSI", and setting it raises EncodingComboBox_SelectedIndexChanged,
			// which keeps m_EncodingFileFormat in step.
			this.EncodingComboBox.SelectedIndex = 0;
			base.OkButton.Enabled = false;
			// Until the entries are valid, Enter activates the cancel button rather than create.
			base.AcceptButton = base.RejectButton;
			NewCSVDialogWindow.s_Counter = 0;
			base.OkButton.Click += new EventHandler(this.CreateButton_Click);
			base.RejectButton.Click += new EventHandler(this.CancelButton_Click);
			this.UpdateUI();
			base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		}

		private void UpdateUI()
		{
			base.MultiLanguageText = new MultiLanguageString("COM_CSVCreatorResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.ColumnNameLabel.MultiLanguageText = new MultiLanguageString("COM_ColumnNameColonLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.ColumnsLabel.MultiLanguageText = new MultiLanguageString("CSV_ColumnsLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.FileNameLabel.MultiLanguageText = new MultiLanguageString("COM_FileNameResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.EncodingLabel.MultiLanguageText = new MultiLanguageString("CSV_EncodingLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.AddButton.MultiLanguageText = new MultiLanguageString("COM_AddButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.RemoveButton.MultiLanguageText = new MultiLanguageString("COM_RemoveResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.UpButton.MultiLanguageText = new MultiLanguageString("COM_UpResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			this.DownButton.MultiLanguageText = new MultiLanguageString("COM_DownResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			// This counts every click, even when a name is typed, and is never lowered by Remove.
			// For example, adding "Speed" and then a blank name gives "1:   Speed" and "2:
			// SpalteNr  2".
			NewCSVDialogWindow.s_Counter++;
			if (string.IsNullOrEmpty(this.ColumnNameTextBox.Text))
			{
				this.ColumnListBox.Items.Add(string.Concat((this.ColumnListBox.Items.Count + 1).ToString(new CultureInfo("en-US")), ":   SpalteNr  ", NewCSVDialogWindow.s_Counter));
			}
			else
			{
				this.ColumnListBox.Items.Add(string.Concat((this.ColumnListBox.Items.Count + 1).ToString(new CultureInfo("en-US")), ":   ", this.ColumnNameTextBox.Text));
			}
			// 80 entries is the ceiling; RemoveButton_Click turns Add back on.
			if (this.ColumnListBox.Items.Count == 80)
			{
				this.AddButton.Enabled = false;
			}
			else
			{
				this.AddButton.Enabled = true;
			}
			this.ColumnNameTextBox.Text = "";
			// Create is allowed only when the name is longer than four characters, ends with
			// ".csv" or ".txt" (case-sensitive), and there is at least one column. The preset
			// ".csv" is exactly four characters and fails; "a.csv" passes.
			if (this.FileNameTextBox.Text.Length <= 4 || this.ColumnListBox.Items.Count <= 0 || (!this.FileNameTextBox.Text.EndsWith(".csv") && !this.FileNameTextBox.Text.EndsWith(".txt")))
			{
				base.AcceptButton = base.RejectButton;
				base.OkButton.Enabled = false;
				return;
			}
			base.OkButton.Enabled = true;
			base.AcceptButton = base.OkButton;
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void CreateButton_Click(object sender, EventArgs e)
		{
			try
			{
				string csvPath = string.Empty;
				ICoreObject linkedObject = null;
				// The lookup walks two levels up and asks that object for its link to the
				// consumer; the folder path comes from the consumer's ICSVConsumerData attribute
				// set, if it has one.
				if (this.m_CoreObject != null && this.m_CoreObject.GetParent() != null && this.m_CoreObject.GetParent().GetParent() != null)
				{
					ICoreObject parentObject = this.m_CoreObject.GetParent().GetParent();
					linkedObject = parentObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer", GetLinkedObjectsFlags.GetByEndpoint2BlockObjectMask | GetLinkedObjectsFlags.GetOnlySpecifiedObjects | GetLinkedObjectsFlags.GetByEndpoint1BlockObjectMask | GetLinkedObjectsFlags.MustHaveRootObjectPath);
					if (linkedObject != null && linkedObject.GetAttributeSet(typeof(ICSVConsumerData), false) != null)
					{
						csvPath = (linkedObject.GetAttributeSet(typeof(ICSVConsumerData)) as ICSVConsumerData).CSVPath;
					}
				}
				// Without a linked consumer the click does nothing, and the dialog stays open.
				if (linkedObject == null)
				{
					return;
				}
				// The duplicate check runs only when both the folder and the file name are
				// non-empty.
				if (!string.IsNullOrEmpty(csvPath) && !string.IsNullOrEmpty(this.FileNameTextBox.Text) && File.Exists(Path.Combine(csvPath, this.FileNameTextBox.Text)))
				{
					Siemens.Automation.UI.Controls.MessageBox.Show(Resources.COM_SameFileNameResX, string.Empty, Resources.COM_Message_ErrorResX, Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Error);
					return;
				}
				// The file is opened or created and read in full, so the stream position ends up
				// after any existing bytes. For a new file nothing is read, and the UTF-8 branch
				// writes only the three prefix bytes.
				using (FileStream fileStream = new FileStream(Path.Combine(csvPath, this.FileNameTextBox.Text), FileMode.OpenOrCreate))
				{
					byte[] content = new byte[fileStream.Length];
					fileStream.Read(content, 0, content.Length);
					if (this.m_EncodingFileFormat == "UTF-8")
					{
						byte[] contentWithBom = new byte[content.Length + 3];
						contentWithBom[0] = 239;
						contentWithBom[1] = 187;
						contentWithBom[2] = 191;
						Array.Copy(content, 0, contentWithBom, 3, content.Length);
						fileStream.Write(contentWithBom, 0, contentWithBom.Length);
						fileStream.Close();
					}
				}
				FileSeparator fileSeparator = new FileSeparator();
				// The separator is taken from FileSeparator. The fallback picks SemiColonSeparator
				// for the German culture constant and Commaseparator for any other culture.
				char separator = fileSeparator.FindSeparator();
				if (separator.ToString(new CultureInfo("en-US")).Length == 0)
				{
					string currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
					if (currentCulture == CsvConstantMembers.GermanCulture)
					{
						separator = CsvConstantMembers.SemiColonSeparator;
					}
					else
					{
						separator = CsvConstantMembers.Commaseparator;
					}
				}
				string[] columnNames = new string[this.ColumnListBox.Items.Count];
				int index = 0;
				foreach (object item in this.ColumnListBox.Items)
				{
					string itemText = item.ToString();
					// This strips everything up to and including the first colon, then the leading
					// spaces. For example, "3:   Speed" becomes "Speed" and "1:   SpalteNr  1"
					// becomes "SpalteNr  1". A colon typed inside a name survives because only the
					// first colon is used.
					columnNames[index] = itemText.Remove(0, itemText.IndexOf(":", StringComparison.OrdinalIgnoreCase) + 1).TrimStart();
					index++;
				}
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendLine(string.Join(separator.ToString(new CultureInfo("en-US")), columnNames));
				// The writer appends, so the header follows any prefix written above.
				// UTF8Encoding(false) adds no preamble of its own, and the ANSI choice uses the
				// current culture's ANSI code page.
				using (StreamWriter streamWriter = new StreamWriter(Path.Combine(csvPath, this.FileNameTextBox.Text), true, this.m_EncodingFileFormat == "UTF-8" ? new UTF8Encoding(false) : Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage)))
				{
					streamWriter.Write(stringBuilder);
				}
				// The new file name is stored first. CSVPath is then set to empty and back to
				// csvPath, so the property takes a different value before it receives the folder
				// again.
				IPropertyContainer propertyContainer = ((IServiceProvider)linkedObject).GetService(typeof(IPropertyContainer)) as IPropertyContainer;
				if (propertyContainer != null && propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"] != null && propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CsvFileName"] != null)
				{
					propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CsvFileName"].PropertyValue = this.FileNameTextBox.Text;
					propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"].PropertyValue = string.Empty;
					propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"].PropertyValue = csvPath;
				}
				base.DialogResult = DialogResult.OK;
			}
			catch (Exception exception)
			{
				// Only these exception types are shown to the user as an error box, and the dialog
				// stays open; any other exception propagates.
				if (exception is ArgumentException || exception is ObjectDisposedException || exception is IOException || exception is OutOfMemoryException || exception is InvalidCastException || exception is System.Security.SecurityException || exception is ArrayTypeMismatchException || exception is RankException || exception is UnauthorizedAccessException || exception is IndexOutOfRangeException)
				{
					Siemens.Automation.UI.Controls.MessageBox.Show(exception.Message, string.Empty, Resources.COM_Message_ErrorResX, Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Error);
				}
				else
				{
					throw;
				}
			}
		}

		private void DownButton_Click(object sender, EventArgs e)
		{
			// The last entry cannot move down. Only the text after each number, from the colon on,
			// is swapped, so the numbers stay in order. For example, "1:   A","2:   B" with index
			// 0 selected becomes "1:   B","2:   A", and the selection follows to index 1.
			this.m_Itemindex = this.ColumnListBox.SelectedIndex;
			if (this.m_Itemindex >= 0 && this.m_Itemindex < this.ColumnListBox.Items.Count - 1)
			{
				string selectedColumn = this.ColumnListBox.Items[this.m_Itemindex].ToString();
				string selectedNumber = selectedColumn.Substring(0, selectedColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				selectedColumn = selectedColumn.Remove(0, selectedColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				string neighbourColumn = this.ColumnListBox.Items[this.m_Itemindex + 1].ToString();
				string neighbourNumber = neighbourColumn.Substring(0, neighbourColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				neighbourColumn = neighbourColumn.Remove(0, neighbourColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				this.ColumnListBox.Items[this.m_Itemindex] = string.Concat(selectedNumber, neighbourColumn);
				this.ColumnListBox.Items[this.m_Itemindex + 1] = string.Concat(neighbourNumber, selectedColumn);
				this.ColumnListBox.SetSelected(this.m_Itemindex + 1, true);
			}
		}

		private void EncodingComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any selected item other than "ANSI" means UTF-8; a null selection leaves the current
			// format unchanged.
			if (this.EncodingComboBox.SelectedItem != null)
			{
				if (this.EncodingComboBox.SelectedItem.ToString() == "ANSI")
				{
					this.m_EncodingFileFormat = "ANSI";
					return;
				}
				this.m_EncodingFileFormat = "UTF-8";
			}
		}

		protected override void Dispose(bool disposing)
		{
			// This detaches the two handlers the constructor attached to the base dialog's
			// buttons.
			if (disposing)
			{
				if (base.OkButton != null)
				{
					base.OkButton.Click -= new EventHandler(this.CreateButton_Click);
				}
				if (base.RejectButton != null)
				{
					base.RejectButton.Click -= new EventHandler(this.CancelButton_Click);
				}
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void FileNameTextBox_TextChanged(object sender, EventArgs e)
		{
			// This applies the same rule as in AddButton_Click and RemoveButton_Click, re-checked
			// on every keystroke in the file name.
			if (this.FileNameTextBox.Text.Length <= 4 || this.ColumnListBox.Items.Count <= 0 || (!this.FileNameTextBox.Text.EndsWith(".csv") && !this.FileNameTextBox.Text.EndsWith(".txt")))
			{
				base.AcceptButton = base.RejectButton;
				base.OkButton.Enabled = false;
				return;
			}
			base.OkButton.Enabled = true;
			base.AcceptButton = base.OkButton;
		}

		/// <summary>
		/// The file name box starts as ".csv" and is limited to 260 characters, and the column name
		/// box is limited to 128. Add, Remove, Up, Down, the encoding box and the file name box are
		/// wired to their handlers here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(NewCSVDialogWindow));
			this.ColumnsLabel = new Siemens.Automation.UI.Controls.Label();
			this.DownButton = new Siemens.Automation.UI.Controls.Button();
			this.EncodingComboBox = new Siemens.Automation.UI.Controls.ComboBox();
			this.UpButton = new Siemens.Automation.UI.Controls.Button();
			this.EncodingLabel = new Siemens.Automation.UI.Controls.Label();
			this.RemoveButton = new Siemens.Automation.UI.Controls.Button();
			this.FileNameTextBox = new Siemens.Automation.UI.Controls.TextBox();
			this.AddButton = new Siemens.Automation.UI.Controls.Button();
			this.FileNameLabel = new Siemens.Automation.UI.Controls.Label();
			this.ColumnListBox = new Siemens.Automation.UI.Controls.ListBox();
			this.ColumnNameTextBox = new Siemens.Automation.UI.Controls.TextBox();
			this.ColumnNameLabel = new Siemens.Automation.UI.Controls.Label();
			((System.ComponentModel.ISupportInitialize)this.FileNameTextBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ColumnNameTextBox).BeginInit();
			base.SuspendLayout();
			this.ColumnsLabel.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.ColumnsLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Two;
			this.ColumnsLabel.Location = new System.Drawing.Point(12, 42);
			this.ColumnsLabel.Name = "ColumnsLabel";
			this.ColumnsLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.OmniClient;
			this.ColumnsLabel.Size = new System.Drawing.Size(399, 18);
			this.ColumnsLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Header1;
			this.ColumnsLabel.TabIndex = 24;
			this.ColumnsLabel.Text = "Columns";
			this.DownButton.IconDisabled = (System.Drawing.Bitmap)componentResourceManager.GetObject("DownButton.IconDisabled");
			this.DownButton.IconDown = (System.Drawing.Bitmap)componentResourceManager.GetObject("DownButton.IconDown");
			this.DownButton.IconNormal = (System.Drawing.Bitmap)componentResourceManager.GetObject("DownButton.IconNormal");
			this.DownButton.IconOver = (System.Drawing.Bitmap)componentResourceManager.GetObject("DownButton.IconOver");
			this.DownButton.Location = new System.Drawing.Point(423, 150);
			this.DownButton.Name = "DownButton";
			this.DownButton.Size = new System.Drawing.Size(77, 20);
			this.DownButton.TabIndex = 6;
			this.DownButton.Text = "Down";
			this.DownButton.UseVisualStyleBackColor = false;
			this.DownButton.Click += new EventHandler(this.DownButton_Click);
			this.EncodingComboBox.ComoBoxDropDownListWidth = Siemens.Automation.UI.Controls.ComboBoxDropDownListWidth.Medium;
			this.EncodingComboBox.DisplayContextMenu = true;
			this.EncodingComboBox.FormattingEnabled = true;
			this.EncodingComboBox.ImageList = null;
			this.EncodingComboBox.ItemHeight = 12;
			this.EncodingComboBox.Items.AddRange(new object[] { "ANSI", "UTF-8" });
			this.EncodingComboBox.Location = new System.Drawing.Point(130, 282);
			this.EncodingComboBox.MaxDropDownItems = 12;
			this.EncodingComboBox.MouseHover = false;
			this.EncodingComboBox.MultiLanguageText = null;
			this.EncodingComboBox.Name = "EncodingComboBox";
			this.EncodingComboBox.PromptText = null;
			this.EncodingComboBox.SeparatorsList = (List<int>)componentResourceManager.GetObject("EncodingComboBox.SeparatorsList");
			this.EncodingComboBox.ShowPromptText = false;
			this.EncodingComboBox.ShowUnitText = false;
			this.EncodingComboBox.Size = new System.Drawing.Size(281, 18);
			this.EncodingComboBox.TabIndex = 8;
			this.EncodingComboBox.UnitText = null;
			this.EncodingComboBox.SelectedIndexChanged += new EventHandler(this.EncodingComboBox_SelectedIndexChanged);
			this.UpButton.IconDisabled = (System.Drawing.Bitmap)componentResourceManager.GetObject("UpButton.IconDisabled");
			this.UpButton.IconDown = (System.Drawing.Bitmap)componentResourceManager.GetObject("UpButton.IconDown");
			this.UpButton.IconNormal = (System.Drawing.Bitmap)componentResourceManager.GetObject("UpButton.IconNormal");
			this.UpButton.IconOver = (System.Drawing.Bitmap)componentResourceManager.GetObject("UpButton.IconOver");
			this.UpButton.Location = new System.Drawing.Point(423, 124);
			this.UpButton.Name = "UpButton";
			this.UpButton.Size = new System.Drawing.Size(77, 20);
			this.UpButton.TabIndex = 5;
			this.UpButton.Text = "Up";
			this.UpButton.UseVisualStyleBackColor = false;
			this.UpButton.Click += new EventHandler(this.UpButton_Click);
			this.EncodingLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Two;
			this.EncodingLabel.Location = new System.Drawing.Point(12, 282);
			this.EncodingLabel.Name = "EncodingLabel";
			this.EncodingLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.OmniClient;
			this.EncodingLabel.Size = new System.Drawing.Size(112, 18);
			this.EncodingLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Header1;
			this.EncodingLabel.TabIndex = 20;
			this.EncodingLabel.Text = "Encoding:";
			this.EncodingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.RemoveButton.IconDisabled = (System.Drawing.Bitmap)componentResourceManager.GetObject("RemoveButton.IconDisabled");
			this.RemoveButton.IconDown = (System.Drawing.Bitmap)componentResourceManager.GetObject("RemoveButton.IconDown");
			this.RemoveButton.IconNormal = (System.Drawing.Bitmap)componentResourceManager.GetObject("RemoveButton.IconNormal");
			this.RemoveButton.IconOver = (System.Drawing.Bitmap)componentResourceManager.GetObject("RemoveButton.IconOver");
			this.RemoveButton.Location = new System.Drawing.Point(423, 98);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(77, 20);
			this.RemoveButton.TabIndex = 4;
			this.RemoveButton.Text = "Remove";
			this.RemoveButton.UseVisualStyleBackColor = false;
			this.RemoveButton.Click += new EventHandler(this.RemoveButton_Click);
			this.FileNameTextBox.Location = new System.Drawing.Point(130, 258);
			this.FileNameTextBox.Name = "FileNameTextBox";
			this.FileNameTextBox.ShouldValidateValue = true;
			this.FileNameTextBox.Size = new System.Drawing.Size(281, 18);
			this.FileNameTextBox.TabIndex = 7;
			this.FileNameTextBox.MaxLength = 260;
			this.FileNameTextBox.Text = ".csv";
			this.FileNameTextBox.TextChanged += new EventHandler(this.FileNameTextBox_TextChanged);
			this.AddButton.IconDisabled = (System.Drawing.Bitmap)componentResourceManager.GetObject("AddButton.IconDisabled");
			this.AddButton.IconDown = (System.Drawing.Bitmap)componentResourceManager.GetObject("AddButton.IconDown");
			this.AddButton.IconNormal = (System.Drawing.Bitmap)componentResourceManager.GetObject("AddButton.IconNormal");
			this.AddButton.IconOver = (System.Drawing.Bitmap)componentResourceManager.GetObject("AddButton.IconOver");
			this.AddButton.Location = new System.Drawing.Point(423, 72);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(77, 20);
			this.AddButton.TabIndex = 2;
			this.AddButton.Text = "Add";
			this.AddButton.UseVisualStyleBackColor = false;
			this.AddButton.Click += new EventHandler(this.AddButton_Click);
			this.FileNameLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Two;
			this.FileNameLabel.Location = new System.Drawing.Point(12, 258);
			this.FileNameLabel.Name = "FileNameLabel";
			this.FileNameLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.OmniClient;
			this.FileNameLabel.Size = new System.Drawing.Size(112, 18);
			this.FileNameLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Header1;
			this.FileNameLabel.TabIndex = 16;
			this.FileNameLabel.Text = "Filename:";
			this.FileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ColumnListBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ColumnListBox.BorderColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ColumnListBox.DisplayContextMenu = false;
			this.ColumnListBox.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ColumnListBox.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.ColumnListBox.HorizontalScrollbar = true;
			this.ColumnListBox.Location = new System.Drawing.Point(12, 72);
			this.ColumnListBox.Name = "ColumnListBox";
			this.ColumnListBox.Size = new System.Drawing.Size(399, 174);
			this.ColumnListBox.TabIndex = 3;
			this.ColumnNameTextBox.Location = new System.Drawing.Point(130, 12);
			this.ColumnNameTextBox.Name = "ColumnNameTextBox";
			this.ColumnNameTextBox.ShouldValidateValue = true;
			this.ColumnNameTextBox.Size = new System.Drawing.Size(281, 18);
			this.ColumnNameTextBox.TabIndex = 1;
			this.ColumnNameTextBox.Text = "";
			this.ColumnNameTextBox.MaxLength = 128;
			this.ColumnNameLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Two;
			this.ColumnNameLabel.Location = new System.Drawing.Point(12, 12);
			this.ColumnNameLabel.Name = "ColumnNameLabel";
			this.ColumnNameLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.OmniClient;
			this.ColumnNameLabel.Size = new System.Drawing.Size(112, 18);
			this.ColumnNameLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Header1;
			this.ColumnNameLabel.TabIndex = 14;
			this.ColumnNameLabel.Text = "Column name:";
			this.ColumnNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(514, 359);
			base.Controls.Add(this.ColumnsLabel);
			base.Controls.Add(this.DownButton);
			base.Controls.Add(this.EncodingComboBox);
			base.Controls.Add(this.UpButton);
			base.Controls.Add(this.EncodingLabel);
			base.Controls.Add(this.RemoveButton);
			base.Controls.Add(this.FileNameTextBox);
			base.Controls.Add(this.AddButton);
			base.Controls.Add(this.FileNameLabel);
			base.Controls.Add(this.ColumnListBox);
			base.Controls.Add(this.ColumnNameTextBox);
			base.Controls.Add(this.ColumnNameLabel);
			base.Name = "NewCSVDialogWindow";
			base.ShowAcknowledgeArea = true;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CSV creator";
			((System.ComponentModel.ISupportInitialize)this.FileNameTextBox).EndInit();
			((System.ComponentModel.ISupportInitialize)this.ColumnNameTextBox).EndInit();
			base.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The OK button's label and accessible name are set after the base load, turning it
			// into the create button.
			base.OkButton.MultiLanguageText = new MultiLanguageString("CSV_CreateButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
			base.OkButton.AccessibleName = "CreateButton";
		}

		private void RemoveButton_Click(object sender, EventArgs e)
		{
			// With no selection the click is ignored.
			this.m_Itemindex = this.ColumnListBox.SelectedIndex;
			if (this.m_Itemindex < 0)
			{
				return;
			}
			// Removal leaves at most 79 entries, so Add is always re-enabled.
			this.ColumnListBox.Items.Remove(this.ColumnListBox.SelectedItem);
			this.AddButton.Enabled = true;
			List<string> columns = new List<string>();
			foreach (object item in this.ColumnListBox.Items)
			{
				columns.Add(item.ToString());
			}
			// The list is rebuilt so the numbers run from 1 again. For example, removing "2:   B"
			// from A, B, C leaves "1:   A","2:   C".
			this.ColumnListBox.Items.Clear();
			foreach (string column in columns)
			{
				string columnWithoutNumber = column.Remove(0, column.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				this.ColumnListBox.Items.Add(string.Concat((this.ColumnListBox.Items.Count + 1).ToString(new CultureInfo("en-US")), columnWithoutNumber));
			}
			// The selection stays at the same index, or moves to the new last entry when the
			// removed one was last; an emptied list selects nothing.
			if (this.ColumnListBox.Items.Count > this.m_Itemindex)
			{
				this.ColumnListBox.SetSelected(this.m_Itemindex, true);
			}
			else if (this.m_Itemindex - 1 >= 0)
			{
				this.ColumnListBox.SetSelected(this.m_Itemindex - 1, true);
			}
			if (this.FileNameTextBox.Text.Length <= 4 || this.ColumnListBox.Items.Count <= 0 || (!this.FileNameTextBox.Text.EndsWith(".csv") && !this.FileNameTextBox.Text.EndsWith(".txt")))
			{
				base.AcceptButton = base.RejectButton;
				base.OkButton.Enabled = false;
				return;
			}
			base.OkButton.Enabled = true;
			base.AcceptButton = base.OkButton;
		}

		private void UpButton_Click(object sender, EventArgs e)
		{
			this.m_Itemindex = this.ColumnListBox.SelectedIndex;
			// Index 0 cannot move up. The swap mirrors DownButton_Click: the names are exchanged,
			// the numbers stay in place, and the selection moves to index m_Itemindex - 1.
			if (this.m_Itemindex > 0)
			{
				string selectedColumn = this.ColumnListBox.Items[this.m_Itemindex].ToString();
				string selectedNumber = selectedColumn.Substring(0, selectedColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				selectedColumn = selectedColumn.Remove(0, selectedColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				string neighbourColumn = this.ColumnListBox.Items[this.m_Itemindex - 1].ToString();
				string neighbourNumber = neighbourColumn.Substring(0, neighbourColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				neighbourColumn = neighbourColumn.Remove(0, neighbourColumn.IndexOf(":", StringComparison.OrdinalIgnoreCase));
				this.ColumnListBox.Items[this.m_Itemindex] = string.Concat(selectedNumber, neighbourColumn);
				this.ColumnListBox.Items[this.m_Itemindex - 1] = string.Concat(neighbourNumber, selectedColumn);
				this.ColumnListBox.SetSelected(this.m_Itemindex - 1, true);
			}
		}
	}
}
