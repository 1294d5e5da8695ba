/*
 * Lets the user enter or browse for a file, several files, or a folder through a DevExpress
 * ButtonEdit with one browse button. The constructor picks the dialog and the change handler for
 * the PathSelectorType. The FrameworkElement getter builds the browse button, whose click runs
 * that dialog and writes the choice into the editor's text, and the change handler then copies the
 * text into Path or Paths.
 */
using System;
using System.Linq;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using System.Windows.Forms;
using DevExpress.Xpf.Editors;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace DevexpressGenericDialogs.Model
{
    public class PathSelectorFormElement : IDialogFormElement
    {
        #region Properties

        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        public bool IsFlowBreak { get; set; }

        public ButtonEdit ButtonEdit { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                // A new button and click handler are made on each read and replace the editor's
                // buttons below, so only the latest one is shown.
                ButtonInfo settingsButtonInfo = new ButtonInfo
                {
                    GlyphKind = DevExpress.Xpf.Editors.GlyphKind.Right,
                };
                settingsButtonInfo.Click += (sender, args) =>
                {
                    bool? result;
                    switch (PathSelectorType)
                    {
                        case PathSelectorType.File:
                            result = OpenFileDialog.ShowDialog();
                            // ShowDialog returns true only when the user confirms; false or null
                            // leaves the text unchanged.
                            if (result != null && (bool)result)
                            {
                                ButtonEdit.Text = OpenFileDialog.FileName;
                            }
                            break;
                        case PathSelectorType.MultipleFiles:
                            result = OpenFileDialog.ShowDialog();
                            if (result != null && (bool)result)
                            {
                                string[] files = OpenFileDialog.FileNames;
                                // Paths are joined with ';', for example a.txt and b.txt give
                                // a.txt;b.txt, which the MultipleFiles change handler splits back
                                // into two entries.
                                ButtonEdit.Text = string.Join(";", files);
                            }
                            break;
                        case PathSelectorType.Folder:
                            if (FolderBrowserDialog.ShowDialog() == DialogResult.OK)
                            {
                                ButtonEdit.Text = FolderBrowserDialog.SelectedPath;
                            }
                            break;
                    }
                };
                ButtonEdit.IsTextEditable = true;
                // The editor's default button is turned off so only the browse button below
                // appears.
                ButtonEdit.AllowDefaultButton = false;
                ButtonEdit.Text = Path;
                ButtonEdit.IsTextEditable = PathIsTextEditable;
                ButtonEdit.Buttons = new ButtonInfoCollection()
                {
                    settingsButtonInfo,
                };
                _frameworkElement = ButtonEdit;
                return _frameworkElement;
            }
        }

        public string Path { get; set; }
        /// <summary>
        /// Filled only for MultipleFiles; in that mode edits do not change Path.
        /// </summary>
        public string[] Paths { get; set; }
        public bool? PathIsTextEditable { get; set; }
        public OpenFileDialog OpenFileDialog { get; set; }
        public FolderBrowserDialog FolderBrowserDialog { get; set; }
        public PathSelectorType PathSelectorType { get; set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public PathSelectorFormElement(PathSelectorType selectorType)
        {
            PathSelectorType = selectorType;
            ElementId = Guid.NewGuid();
            ButtonEdit = new ButtonEdit();
            switch (PathSelectorType)
            {
                case PathSelectorType.File:
                    OpenFileDialog = new OpenFileDialog();
                    ButtonEdit.EditValueChanged += (sender, args) =>
                    {
                        Path = args.NewValue as string;
                    };
                    break;
                case PathSelectorType.Folder:
                    FolderBrowserDialog = new FolderBrowserDialog();
                    ButtonEdit.EditValueChanged += (sender, args) =>
                    {
                        Path = args.NewValue as string;
                    };
                    break;
                case PathSelectorType.MultipleFiles:
                    OpenFileDialog = new OpenFileDialog() { Multiselect = true };
                    ButtonEdit.EditValueChanged += (sender, args) =>
                    {
                        // Splitting on ';' gives one entry per path; a null value leaves Paths
                        // null.
                        Paths = (args.NewValue as string)?.Split(';');
                    };
                    break;
            }
        }

        #endregion
    }
}
