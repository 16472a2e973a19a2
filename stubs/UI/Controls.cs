// Stand-in for the host's UI control library (Siemens.Automation.UI.Controls): Windows Forms controls
// with the host's extra designer properties, the dialog window, the message box and the error provider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.Basics;

namespace Siemens.Automation.UI.Controls
{
    public enum TextBoxEditorStyle { None, Directory, Editor }

    public enum LabelLine { OneLine, Two, MultiLines }

    public enum SchemaType { Default, Normal, OmniClient, SingleLine }

    public enum LabelStyle { Default, Normal, Standard, Header1 }

    public enum GroupBoxStyles { GroupBoxStyle1, OnlyName, NoLabel }

    public enum ComboBoxDropDownListWidth { ComboBoxWidth, Innerwidth, Medium }

    public enum MessageBoxButtons { OK }

    public enum MessageBoxIcon { Information, Warning, Error }

    public class DropDownDialogEventArgs : EventArgs
    {
    }

    public delegate void TextBoxDropDownEventHandler(object sender, DropDownDialogEventArgs e);

    public class UserControl : System.Windows.Forms.UserControl
    {
    }

    public class Panel : System.Windows.Forms.Panel
    {
    }

    public class Label : System.Windows.Forms.Label
    {
        private MultiLanguageString m_MultiLanguageText;

        public LabelLine LabelLines { get; set; }
        public SchemaType SchemaType { get; set; }
        public LabelStyle Style { get; set; }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    public class Button : System.Windows.Forms.Button
    {
        private MultiLanguageString m_MultiLanguageText;

        /// <summary>Draws the caption itself: the designer's 18-pixel height leaves Mono's own text no room.</summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            TextRenderer.DrawText(pevent.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        public Bitmap IconDisabled { get; set; }
        public Bitmap IconDown { get; set; }
        public Bitmap IconNormal { get; set; }
        public Bitmap IconOver { get; set; }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    public class CheckBox : System.Windows.Forms.CheckBox
    {
        private MultiLanguageString m_MultiLanguageText;

        public Rectangle AreaRectangle { get; set; }
        public LabelLine LabelLines { get; set; }

        /// <summary>A read-only check box does not toggle when the user clicks it.</summary>
        public bool ReadOnly
        {
            get => !AutoCheck;
            set => AutoCheck = !value;
        }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    public class RadioButton : System.Windows.Forms.RadioButton
    {
        private MultiLanguageString m_MultiLanguageText;

        public Rectangle AreaRectangle { get; set; }
        public LabelLine LabelLines { get; set; }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    public class GroupBox : System.Windows.Forms.GroupBox
    {
        private MultiLanguageString m_MultiLanguageText;

        public GroupBoxStyles GroupBoxStyle { get; set; }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    public class ListBox : System.Windows.Forms.ListBox
    {
        public Color BorderColor { get; set; }
        public bool DisplayContextMenu { get; set; }
    }

    public class ComboBox : System.Windows.Forms.ComboBox
    {
        private MultiLanguageString m_MultiLanguageText;

        public ComboBoxDropDownListWidth ComoBoxDropDownListWidth { get; set; }
        public bool DisplayContextMenu { get; set; }
        public ImageList ImageList { get; set; }
        public new bool MouseHover { get; set; }
        public string PromptText { get; set; }
        public bool ShowPromptText { get; set; }
        public string UnitText { get; set; }
        public bool ShowUnitText { get; set; }
        public List<int> SeparatorsList { get; set; }

        /// <summary>Sizes its items to its font: Mono draws no item text when the designer's height is below the font's.</summary>
        public new int ItemHeight { get => base.ItemHeight; set { } }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    /// <summary>
    /// A text box; with TypeEditorStyle Directory or Editor it shows a small "..." button at its right
    /// that raises DropDown.
    /// </summary>
    public class TextBox : System.Windows.Forms.TextBox, ISupportInitialize
    {
        private readonly System.Windows.Forms.Button m_DropDownButton;
        private TextBoxEditorStyle m_TypeEditorStyle;

        public TextBox()
        {
            m_DropDownButton = new Button { Text = "...", Dock = DockStyle.Right, Width = 20, Visible = false, TabStop = false };
            m_DropDownButton.Click += (sender, e) => DropDown?.Invoke(this, new DropDownDialogEventArgs());
            Controls.Add(m_DropDownButton);
        }

        public event TextBoxDropDownEventHandler DropDown;

        public bool ShouldValidateValue { get; set; }

        public TextBoxEditorStyle TypeEditorStyle
        {
            get => m_TypeEditorStyle;
            set
            {
                m_TypeEditorStyle = value;
                m_DropDownButton.Visible = value == TextBoxEditorStyle.Directory || value == TextBoxEditorStyle.Editor;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A dialog form; its acknowledge area is a bottom strip with an OK and a Cancel button.</summary>
    public class DialogWindow : Form
    {
        private readonly System.Windows.Forms.Panel m_AcknowledgeArea;
        private MultiLanguageString m_MultiLanguageText;

        public DialogWindow()
        {
            OkButton = new Button { Text = "OK", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            RejectButton = new Button { Text = "Cancel", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            m_AcknowledgeArea = new System.Windows.Forms.Panel { Dock = DockStyle.Bottom, Height = 40, Visible = false };
            RejectButton.Location = new Point(m_AcknowledgeArea.Width - RejectButton.Width - 12, 8);
            OkButton.Location = new Point(RejectButton.Left - OkButton.Width - 8, 8);
            m_AcknowledgeArea.Controls.Add(OkButton);
            m_AcknowledgeArea.Controls.Add(RejectButton);
            Controls.Add(m_AcknowledgeArea);
        }

        public Button OkButton { get; }

        public Button RejectButton { get; }

        public bool ShowAcknowledgeArea
        {
            get => m_AcknowledgeArea.Visible;
            set => m_AcknowledgeArea.Visible = value;
        }

        public MultiLanguageString MultiLanguageText
        {
            get => m_MultiLanguageText;
            set { m_MultiLanguageText = value; if (value != null) Text = value.Text; }
        }
    }

    /// <summary>The host's message box: a heading, a text and the buttons asked for.</summary>
    public static class MessageBox
    {
        public static DialogResult Show(string heading, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (MessageBoxWindow window = new MessageBoxWindow(heading, text, caption, buttons))
            {
                return window.ShowDialog();
            }
        }
    }

    /// <summary>The modal window MessageBox.Show opens.</summary>
    public class MessageBoxWindow : Form
    {
        private const int TextWidth = 360;

        internal MessageBoxWindow(string heading, string text, string caption, MessageBoxButtons buttons)
        {
            Heading = heading ?? string.Empty;
            MessageText = text ?? string.Empty;
            Text = caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            System.Windows.Forms.Label headingLabel = NewLabel(Heading, new Font(Font, FontStyle.Bold), 12);
            System.Windows.Forms.Label textLabel = NewLabel(MessageText, Font, headingLabel.Bottom + 8);
            int top = textLabel.Bottom + 12;
            int right = TextWidth + 12;
            if (buttons == MessageBoxButtons.OK)
            {
                System.Windows.Forms.Button okButton = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK };
                okButton.Location = new Point(right - okButton.Width, top);
                Controls.Add(okButton);
                AcceptButton = okButton;
                CancelButton = okButton;
                top = okButton.Bottom;
            }
            ClientSize = new Size(TextWidth + 24, top + 12);
        }

        public string Heading { get; }

        public string MessageText { get; }

        private System.Windows.Forms.Label NewLabel(string text, Font font, int top)
        {
            Size size = TextRenderer.MeasureText(text, font, new Size(TextWidth, 0), TextFormatFlags.WordBreak);
            System.Windows.Forms.Label label = new System.Windows.Forms.Label
            {
                Text = text,
                Font = font,
                Location = new Point(12, top),
                Size = new Size(TextWidth, text.Length == 0 ? 0 : size.Height + 4)
            };
            Controls.Add(label);
            return label;
        }
    }

    /// <summary>An error provider that controls register, so that the facades can show validation errors.</summary>
    public class ErrorProvider : System.Windows.Forms.ErrorProvider
    {
        private static readonly Dictionary<Control, ErrorProvider> s_Providers = new Dictionary<Control, ErrorProvider>();

        public static void RegisterErrorProvider(Control control, ErrorProvider provider)
        {
            if (!s_Providers.ContainsKey(control))
            {
                control.Disposed += (sender, e) => s_Providers.Remove(control);
            }
            s_Providers[control] = provider;
        }

        /// <summary>Shows (or, with an empty text, clears) an error at the control through its registered provider.</summary>
        internal static void SetValidationError(Control control, string errorText)
        {
            if (s_Providers.TryGetValue(control, out ErrorProvider provider))
            {
                provider.SetError(control, errorText ?? string.Empty);
            }
        }
    }
}
