/*
 * Builds a WPF form window from a keyed collection of form element models, with one labelled
 * editor row for each entry. Each Add method creates a model, stores it under a name and then
 * rebuilds the whole window, label and editor controls included, through GenerateDialog. The grid
 * has an auto-width label column and a star-width editor column. Row 0 holds the message or a
 * spacer, and the element rows start at row 1. Each editor copies its value back into its model
 * when it loses focus, so the models in DialogFormElements are the place to read results from.
 * DialogFormUiElements maps the same names to the controls of the most recent build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevexpressGenericDialogs.Interface;
using DevexpressGenericDialogs.Model;
using Control = System.Windows.Controls.Control;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Label = System.Windows.Controls.Label;
using PasswordBox = System.Windows.Controls.PasswordBox;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using VerticalAlignment = System.Windows.VerticalAlignment;
using WindowStartupLocation = System.Windows.WindowStartupLocation;
using Grid = System.Windows.Controls.Grid;
using ListBox = System.Windows.Controls.ListBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;
using System.Windows;
using System.Windows.Input;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;

namespace DevexpressGenericDialogs.Dialogs
{
    /// <summary>
    /// Every build replaces the window, its grid and every control, but it reuses the same model
    /// objects, so values written back by an earlier window's editors appear in the rebuilt
    /// editors.
    /// </summary>
    public class OldFormDialog
    {

        /// <summary>
        /// Holds the window from the latest build only; a reference taken before a later Add call
        /// points to a discarded window that lacks the newer rows.
        /// </summary>
        public DXDialog Dialog
        {
            get => _dialog;
            private set => _dialog = value;
        }

        /// <summary>
        /// The <see cref="IDialogFormElement"/> elements to add to the <see cref="DXDialog"/>
        /// </summary>
        public Dictionary<string,IDialogFormElement> DialogFormElements { get; set; }
        /// <summary>
        /// The <see cref="string"/> from the <see cref="IDialogFormElement"/> and its given <see cref="FrameworkElement"/>
        /// </summary>
        public Dictionary<string,Object> DialogFormUiElements { get; set; }

        /// <summary>
        /// Title and Message are read only while a window is built, so a change shows up after the
        /// next Add call rebuilds the window.
        /// </summary>
        public string Title { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Optional fixed window size, applied again to each rebuilt window; when null, the window
        /// keeps sizing itself to its content.
        /// </summary>
        private double? _height;
        private double? _width;

        private DXDialog _dialog;

        /// <summary>
        /// Creates a <see cref="DXDialog"/> with plenty uses and customizations.
        /// </summary>
        /// <param name="title">The title which will be displayed at the up left corner of the window.</param>
        /// <param name="message">The message which will be displayed at the top.</param>
        /// <param name="dialogFormElements">The  <see cref="IDialogFormElement"/> to add.</param>
        /// <param name="width">Override the default width.</param>
        /// <param name="height">Override theh default height.</param>
        public OldFormDialog(string title, string message, Dictionary<string, IDialogFormElement> dialogFormElements = null, double? width = null, double? height = null)
        {
            // The caller's dictionary object is kept as it is, so entries it already holds get
            // rows in the first build and later Add calls insert into that same dictionary.
            DialogFormElements = dialogFormElements ?? new Dictionary<string, IDialogFormElement>();
            Title = title;
            Message = message;
            _height = height;
            _width = width;

            // The window and its editors are built here, and built again by each Add method, so
            // every element added before the dialog is shown gets its row and editor.
            GenerateDialog();
        }

        /// <summary>
        /// Creates a text box model, stores it and rebuilds the window, then returns the model so
        /// the caller can read Text once the editor has lost focus. The other Add methods follow
        /// the same steps.
        /// </summary>
        public TextBoxFormElement AddTextbox(string description,
            string text,
            string hint = null,
            int? height = null,
            int? width = null,
            bool? multiline = null,
            string elementName = null)
        {
            // Without an explicit elementName, the key is the description with its spaces removed,
            // e.g. "First Name" becomes "FirstName"; a null description then throws here.
            var name = elementName ?? description.Replace(" ", "");

            var element = new TextBoxFormElement
            {
                ElementDescription = description,
                ElementHeight = height,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                Multiline = multiline ?? false,
                Text = text
            };

            // Dictionary.Add throws on a duplicate key before the rebuild runs, so the current
            // window stays as it was. Two descriptions that differ only in spaces collide.
            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// Adds a checkbox row whose model's Checked value starts as isChecked.
        /// </summary>
        public CheckBoxFormElement AddCheckbox(string description,
            bool isChecked = false,
            string hint = null,
            int? width = null,
            string elementName = null)
        {
            var name = elementName ?? description.Replace(" ", "");

            var element = new CheckBoxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                Checked = isChecked
            };

            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// Adds a list with a checkbox per item. selectedItems gives the items checked at start,
        /// and the model later receives a list of the checked items.
        /// </summary>
        public CheckListBoxFormElement AddCheckListBox(string description,
            List<object> itemSource,
            List<object> selectedItems = null,
            string hint = null,
            int? width = null,
            string elementName = null,
            string displayMember = null,
            string valueMember = null)
        {
            var name = elementName ?? description.Replace(" ", "");

            var element = new CheckListBoxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItems = selectedItems,
                ValueMember = valueMember
            };

            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// Adds a password row; the model's Password is updated from the box when it loses focus.
        /// </summary>
        public PasswordFormElement AddPasswordBox(string description,
            string password,
            string hint = null,
            int? width = null,
            string elementName = null)
        {
            var name = elementName ?? description.Replace(" ", "");

            var element = new PasswordFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                Password = password
            };

            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// Adds a non-editable drop-down. With enableClearValue, a button that clears the value is
        /// shown inside the edit box.
        /// </summary>
        public ComboboxFormElement AddCombobox(string description,
            List<object> itemSource,
            object selectedItem = null,
            string hint = null,
            int? width = null,
            bool enableClearValue = false,
            string elementName = null,
            string displayMember = null,
            string valueMember = null)
        {
            var name = elementName ?? description.Replace(" ", "");

            var element = new ComboboxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                EnableClearValue = enableClearValue,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItem = selectedItem,
                ValueMember = valueMember
            };

            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// Adds a radio-button list whose model's SelectedItem starts the selection and receives
        /// the chosen value.
        /// </summary>
        public RadioGroupFormElement AddRadioGroup(string description,
            List<object> itemSource,
            object selectedItem = null,
            string hint = null,
            int? width = null,
            string elementName = null,
            string displayMember = null,
            string valueMember = null)
        {
            var name = elementName ?? description.Replace(" ", "");

            var element = new RadioGroupFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItem = selectedItem,
                ValueMember = valueMember
            };

            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// The type passed here picks the mask and style of the date editor during every build; a
        /// value outside the three handled cases makes the build throw.
        /// </summary>
        public DatepickerFormElement AddDatePicker(string description,
            DatePickerType type,
            DateTime? dateTime,
            string hint = null,
            int? width = null,
            string elementName = null)
        {
            var name = elementName ?? description.Replace(" ", "");

            var element = new DatepickerFormElement(type)
            {
                ElementDescription = description,
                ElementWidth = width ?? 100,
                ElementHint = hint,
                DateTime = dateTime
            };

            DialogFormElements.Add(name, element);
            GenerateDialog();
            return element;
        }

        /// <summary>
        /// Rebuilds the window from the current models in order: a fresh UI dictionary and window,
        /// the grid columns, row 0, one row per element, a shared editor width, then a label and an
        /// editor for each element, and finally the grid becomes the window content.
        /// </summary>
        private void GenerateDialog()
        {
            // A new dictionary for each build, so it never holds controls from an earlier window.
            DialogFormUiElements = new Dictionary<string, object>();

            var startOffset = 0;

            // No built-in buttons, so the window shows only the form rows.
            _dialog = new DXDialog(Title, DialogButtons.None)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowIcon = true,
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight
            };
            if (_height != null) Dialog.Height = (double)_height;
            if (_width != null) Dialog.Width = (double)_width;

            var dialogGrid = new Grid();
            dialogGrid.ColumnDefinitions.Add(
                new System.Windows.Controls.ColumnDefinition() { Width = System.Windows.GridLength.Auto });
            dialogGrid.ColumnDefinitions.Add(
                new System.Windows.Controls.ColumnDefinition() { Width = new System.Windows.GridLength(1, GridUnitType.Star) });

            // A non-blank message gets an auto-height label that spans both columns of row 0.
            if (!string.IsNullOrWhiteSpace(Message))
            {
                dialogGrid.RowDefinitions.Add(
                    new System.Windows.Controls.RowDefinition() { Height = System.Windows.GridLength.Auto });

                var titleLabel = new Label
                {
                    Content = Message,
                    Margin = new Thickness(5, 5, 5, 5),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    VerticalContentAlignment = VerticalAlignment.Center
                };
                Grid.SetRow(titleLabel, 0);
                Grid.SetColumn(titleLabel, 0);
                Grid.SetColumnSpan(titleLabel, 2);
                dialogGrid.Children.Add(titleLabel);

                startOffset = 1;
            }
            else
            {
                // Without a message, row 0 is a 10-pixel spacer, so element rows still start at
                // row 1 in both branches.
                dialogGrid.RowDefinitions.Add(
                    new System.Windows.Controls.RowDefinition() { Height = new System.Windows.GridLength(10, GridUnitType.Pixel) });
                startOffset = 1;
            }

            // One auto-height row per element, added after row 0, so the grid has Count + 1 rows.
            for (var i = 0; i < DialogFormElements.Count; i++)
            {
                dialogGrid.RowDefinitions.Add(
                    new System.Windows.Controls.RowDefinition() { Height = System.Windows.GridLength.Auto });
            }

            // All editors share one width: the largest ElementWidth, with null or zero replaced by
            // 100. Widths 100 and 200 give 200 for every editor, so a wide element widens the
            // whole column.
            var controlWidth = DialogFormElements.Max(x => x.Value.ElementWidth);
            if (controlWidth == null || controlWidth == 0) controlWidth = 100;
            var width = Convert.ToDouble(controlWidth != 0 ? controlWidth : 150);

            // The grid row i shows the element at position i - startOffset in the dictionary's
            // enumeration order, e.g. row 1 shows the first entry.
            for (int i = startOffset; i < DialogFormElements.Count + startOffset; i++)
            {
                var dialogFormElement = DialogFormElements.ElementAt(i-startOffset).Value;
                var dialogFormElementName = DialogFormElements.ElementAt(i-startOffset).Key;
                // The label shows the description, falling back to the dictionary key when the
                // description is null, and the hint becomes its tooltip.
                var elementLabel = new Label()
                {
                    Content = dialogFormElement.ElementDescription ?? dialogFormElementName,
                    Margin = new Thickness(5, 1, 5, 1),
                    ToolTip = dialogFormElement.ElementHint,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    VerticalContentAlignment = VerticalAlignment.Center
                };
                Grid.SetRow(elementLabel, i);
                Grid.SetColumn(elementLabel, 0);

                dialogGrid.Children.Add(elementLabel);

                // Editors are chosen by exact runtime type, so an element of any other type, a
                // subclass included, gets only its label and no entry in DialogFormUiElements.
                if (dialogFormElement.GetType() == typeof(TextBoxFormElement))
                {
                    TextBoxFormElement elementAsType = (TextBoxFormElement)dialogFormElement;
                    var textboxElement = new TextBox()
                    {
                        Text = elementAsType.Text,
                        Margin = new Thickness(5, 1, 5, 1),
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        AcceptsReturn = elementAsType.Multiline
                    };
                    // An explicit height fixes the box size, moves its text to the top and shows a
                    // vertical scroll bar only when the text overflows.
                    if(elementAsType.ElementHeight != null)
                    {
                        textboxElement.Height = (double)elementAsType.ElementHeight;
                        textboxElement.VerticalContentAlignment = VerticalAlignment.Top;
                        textboxElement.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    }
                    // The handler looks the model up by key when focus leaves, so the text reaches
                    // whichever element holds that key at that time; until then the model keeps
                    // its older text.
                    textboxElement.LostFocus += (sender, args) => { ((TextBoxFormElement)DialogFormElements[dialogFormElementName]).Text = ((TextBox)sender).Text; };

                    Grid.SetRow(textboxElement, i);
                    Grid.SetColumn(textboxElement, 1);

                    dialogGrid.Children.Add(textboxElement);

                    DialogFormUiElements.Add(dialogFormElementName, textboxElement);
                }

                if (dialogFormElement.GetType() == typeof(DatepickerFormElement))
                {
                    DatepickerFormElement elementAsType = (DatepickerFormElement)dialogFormElement;
                    var datepickerElement = new DateEdit()
                    {
                        Margin = new Thickness(5, 1, 5, 1),
                        MaskUseAsDisplayFormat = true,
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        StyleSettings = new DateEditCalendarStyleSettings()
                    };
                    // A null model date leaves the editor at its own default value.
                    if (elementAsType.DateTime != null) datepickerElement.DateTime = elementAsType.DateTime.Value;
                    // The masks are standard .NET date and time format specifiers: "d" is short
                    // date, "g" is general short date-time, and "T" is long time. They are
                    // also used as the display format.
                    switch (elementAsType.DatePickerType)
                    {
                        case DatePickerType.Date:
                            datepickerElement.Mask = "d";
                            break;
                        case DatePickerType.DateTime:
                            datepickerElement.Mask = "g";
                            break;
                        case DatePickerType.Time:
                            datepickerElement.Mask = "T";
                            // Time mode swaps the calendar style set above for picker style
                            // settings, next to its long-time mask.
                            datepickerElement.StyleSettings = new DateEditPickerStyleSettings();
                            break;
                        default:
                            // An undefined DatePickerType value throws here, which aborts the
                            // build from the constructor or from the Add call that triggered it.
                            throw new ArgumentOutOfRangeException();
                    }

                    // Writes the editor's DateTime back to the model when the editor loses focus,
                    // the same pattern as the text box.
                    datepickerElement.LostFocus += (sender, args) => { ((DatepickerFormElement)DialogFormElements[dialogFormElementName]).DateTime = ((DateEdit)sender).DateTime; };

                    Grid.SetRow(datepickerElement, i);
                    Grid.SetColumn(datepickerElement, 1);

                    dialogGrid.Children.Add(datepickerElement);

                    DialogFormUiElements.Add(dialogFormElementName, datepickerElement);
                }

                if (dialogFormElement.GetType() == typeof(PasswordFormElement))
                {
                    PasswordFormElement elementAsType = (PasswordFormElement)dialogFormElement;
                    var passwordElement = new PasswordBox()
                    {
                        Password = elementAsType.Password,
                        Margin = new Thickness(5, 1, 5, 1),
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center
                    };
                    // The password is copied into the model only when the box loses focus.
                    passwordElement.LostFocus += (sender, args) => { ((PasswordFormElement)DialogFormElements[dialogFormElementName]).Password = ((PasswordBox)sender).Password; };

                    Grid.SetRow(passwordElement, i);
                    Grid.SetColumn(passwordElement, 1);

                    dialogGrid.Children.Add(passwordElement);

                    DialogFormUiElements.Add(dialogFormElementName, passwordElement);
                }

                if (dialogFormElement.GetType() == typeof(CheckBoxFormElement))
                {
                    CheckBoxFormElement elementAsType = (CheckBoxFormElement)dialogFormElement;
                    var checkboxElement = new System.Windows.Controls.CheckBox()
                    {
                        IsChecked = elementAsType.Checked,
                        Margin = new Thickness(5, 1, 5, 1),
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center
                    };
                    // Stores the checkbox's nullable IsChecked value in the model on focus loss.
                    checkboxElement.LostFocus += (sender, args) => { ((CheckBoxFormElement)DialogFormElements[dialogFormElementName]).Checked = ((System.Windows.Controls.CheckBox)sender).IsChecked; };

                    Grid.SetRow(checkboxElement, i);
                    Grid.SetColumn(checkboxElement, 1);

                    dialogGrid.Children.Add(checkboxElement);

                    DialogFormUiElements.Add(dialogFormElementName, checkboxElement);
                }

                if (dialogFormElement.GetType() == typeof(ComboboxFormElement))
                {
                    ComboboxFormElement elementAsType = (ComboboxFormElement)dialogFormElement;
                    var comboboxElement = new ComboBoxEdit()
                    {
                        ItemsSource = elementAsType.ItemSource,
                        DisplayMember = elementAsType.DisplayMember,
                        ValueMember = elementAsType.ValueMember,
                        EditValue = elementAsType.SelectedItem,
                        Margin = new Thickness(5, 1, 5, 1),
                        IsTextEditable = false,
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center
                    };
                    // The clear-value button is shown only when requested; otherwise an initial
                    // selection can't be cleared to null through this editor.
                    if (elementAsType.EnableClearValue)
                    {
                        comboboxElement.NullValueButtonPlacement = EditorPlacement.EditBox;
                    }
                    // EditValue is stored as the model's SelectedItem when focus leaves; with a
                    // ValueMember set, what is stored is whatever EditValue holds.
                    comboboxElement.LostFocus += (sender, args) => { ((ComboboxFormElement)DialogFormElements[dialogFormElementName]).SelectedItem = ((ComboBoxEdit)sender).EditValue; };
                    Grid.SetRow(comboboxElement, i);
                    Grid.SetColumn(comboboxElement, 1);
                    dialogGrid.Children.Add(comboboxElement);

                    DialogFormUiElements.Add(dialogFormElementName, comboboxElement);
                }

                if (dialogFormElement.GetType() == typeof(RadioGroupFormElement))
                {
                    RadioGroupFormElement elementAsType = (RadioGroupFormElement)dialogFormElement;
                    // Radio buttons come from the radio style settings on a list box editor, and
                    // EditValue starts from the model's selected item.
                    var radioGroupElement = new ListBoxEdit()
                    {
                        ItemsSource = elementAsType.ItemSource,
                        DisplayMember = elementAsType.DisplayMember,
                        ValueMember = elementAsType.ValueMember,
                        EditValue = elementAsType.SelectedItem,
                        Margin = new Thickness(5, 1, 5, 1),
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        StyleSettings = new RadioListBoxEditStyleSettings()
                    };
                    // Writes the editor's EditValue back to the model's SelectedItem on focus
                    // loss.
                    radioGroupElement.LostFocus += (sender, args) => { ((RadioGroupFormElement)DialogFormElements[dialogFormElementName]).SelectedItem = ((ListBoxEdit)sender).EditValue; };
                    Grid.SetRow(radioGroupElement, i);
                    Grid.SetColumn(radioGroupElement, 1);
                    dialogGrid.Children.Add(radioGroupElement);

                    DialogFormUiElements.Add(dialogFormElementName, radioGroupElement);
                }

                if (dialogFormElement.GetType() == typeof(CheckListBoxFormElement))
                {
                    CheckListBoxFormElement elementAsType = (CheckListBoxFormElement)dialogFormElement;
                    // The same list box editor type becomes a checked list through its style
                    // settings, with EditValue set from the model's selected items list.
                    var checkListBoxElement = new ListBoxEdit()
                    {
                        ItemsSource = elementAsType.ItemSource,
                        DisplayMember = elementAsType.DisplayMember,
                        ValueMember = elementAsType.ValueMember,
                        EditValue = elementAsType.SelectedItems,
                        Margin = new Thickness(5, 1, 5, 1),
                        Width = width,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        StyleSettings = new CheckedListBoxEditStyleSettings()
                    };
                    // ToList builds a new list of the checked items on each focus loss, so the
                    // model's list is replaced rather than changed in place.
                    checkListBoxElement.LostFocus += (sender, args) => { ((CheckListBoxFormElement)DialogFormElements[dialogFormElementName]).SelectedItems = ((ListBoxEdit)sender).SelectedItems.ToList(); };
                    Grid.SetRow(checkListBoxElement, i);
                    Grid.SetColumn(checkListBoxElement, 1);
                    dialogGrid.Children.Add(checkListBoxElement);

                    DialogFormUiElements.Add(dialogFormElementName, checkListBoxElement);
                }
            }

            // The grid becomes the window content only after every row is filled, and the window
            // is not shown here.
            _dialog.Content = dialogGrid;
        }
    }
}
