/*
 * Builds a form dialog from a list of element models that is shown in a flow layout. Callers
 * create the dialog and call the Add* methods, which append elements in display order. The Loaded
 * handler then binds that list to FlowLayout, works out the window size from the measured layout
 * and the message, and centres the window over the main window. Elements must be added before
 * Loaded. The list is a plain List<T>, which does not raise change notifications, so later
 * additions are not picked up by the binding on their own.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Core;
using DevexpressGenericDialogs.Model;
using DevexpressGenericDialogs.Interface;

namespace DevexpressGenericDialogs.Dialogs
{
    public partial class FormDialog
    {
        #region Constructor

        /// <summary>
        /// A null dialogFormElements becomes an empty list. The list passed in is kept as it is,
        /// not copied, so later Add* calls append to the caller's own list.
        /// </summary>
        public FormDialog(string dialogTitle, string message = null,
            List<IDialogFormElement> dialogFormElements = null, double? overwriteHeight = null, double? overwriteWidth = null)
        {
            // Each Add* method reads this value when it is called. Changing it later does not
            // resize elements that were already added.
            DescriptionWidth = 120;
            DialogTitle = dialogTitle;
            Message = message;
            OverwriteHeight = overwriteHeight;
            OverwriteWidth = overwriteWidth;
            DialogFormElements = dialogFormElements ?? new List<IDialogFormElement>();
            
            // This call must come before the next two lines, because Description is a named XAML
            // element that exists only after InitializeComponent runs.
            InitializeComponent();
            Description.Text = message;
            Title = dialogTitle;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the width kept for an element's description column. It is used only to widen
        /// elements that have no description.
        /// </summary>
        public double DescriptionWidth { get; set; }
        public string DialogTitle { get; set; }
        /// <summary>
        /// The value is set only in the constructor. It decides whether Description is shown and
        /// whether its height counts toward the dialog height.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// When these are set, they replace the computed size completely, and AddToHeight /
        /// AddToWidht are then ignored.
        /// </summary>
        public double? OverwriteHeight { get; set; }
        public double? OverwriteWidth { get; set; }
        /// <summary>
        /// These amounts are added to the computed size only when the matching Overwrite value is
        /// null.
        /// </summary>
        public double? AddToHeight { get; set; }
        public double? AddToWidht { get; set; }

        public List<IDialogFormElement> DialogFormElements { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Each Add* method follows the same pattern: it builds the element, fills in a width when
        /// none is given, appends the element and returns it so the caller can read its value after
        /// the dialog closes.
        /// </summary>
        public TextBoxFormElement AddTextbox(string description, string text = null, string hint = null,
            int? height = null, int? width = null, bool? multiline = null, bool isFlowBreak = false)
        {
            var elem = new TextBoxFormElement
            {
                ElementDescription = description,
                ElementHeight = height,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                Multiline = multiline ?? false,
                Text = text,
                IsFlowBreak = isFlowBreak
            };
            // An element without a description also gets the description column's space. For
            // example, with width null and DescriptionWidth 120, the width is 100 +
            // Convert.ToInt32(120 + 10) = 230.
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(elem);
            return elem;
        }

        /// <summary>
        /// The font may be null. Text wrapping is on unless turned off.
        /// </summary>
        public TextFormElement AddText(string description, string text = null, string hint = null, int? height = null,
            int? width = null, GenericDialogFont font = null, bool textWraping = true, bool isFlowBreak = false)
        {
            var elem = new TextFormElement
            {
                ElementDescription = description,
                ElementHeight = height,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                TextWraping = textWraping,
                Text = text,
                Font = font,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(elem);
            return elem;
        }

        /// <summary>
        /// Unlike the text elements, a checkbox takes no height.
        /// </summary>
        public CheckBoxFormElement AddCheckbox(string description, bool isChecked = false, string hint = null, int? width = null, bool isFlowBreak = false)
        {
            var elem = new CheckBoxFormElement
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                Checked = isChecked,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(elem);
            return elem;
        }

        /// <summary>
        /// itemSource and selectedItems are stored by reference, not copied. displayMember and
        /// valueMember name members of the items.
        /// </summary>
        public CheckListBoxFormElement AddCheckListBox(string description, List<object> itemSource,
            List<object> selectedItems = null, string hint = null, int? width = null, bool isFlowBreak = false, string displayMember = null, string valueMember = null)
        {
            var element = new CheckListBoxFormElement
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItems = selectedItems,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                element.ElementWidth = element.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(element);
            return element;
        }

        public PasswordFormElement AddPasswordBox(string description, string password = null, string hint = null,
            int? width = null, bool isFlowBreak = false)
        {
            var elem = new PasswordFormElement
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                Password = password,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(elem);
            return elem;
        }

        /// <summary>
        /// When enableClearValue is false, which is the default, the clear option is off.
        /// </summary>
        public ComboboxFormElement AddCombobox(string description, List<object> itemSource, object selectedItem = null,
            string hint = null, int? width = null, bool enableClearValue = false, bool isFlowBreak = false, string displayMember = null, string valueMember = null)
        {
            var element = new ComboboxFormElement
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                EnableClearValue = enableClearValue,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItem = selectedItem,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                element.ElementWidth = element.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(element);
            return element;
        }

        public RadioGroupFormElement AddRadioGroup(string description, List<object> itemSource,
            object selectedItem = null, string hint = null, int? width = null, bool isFlowBreak = false, string displayMember = null, string valueMember = null)
        {
            var element = new RadioGroupFormElement
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItem = selectedItem,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                element.ElementWidth = element.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(element);
            return element;
        }

        /// <summary>
        /// The date type goes to the element's constructor. dateTime has no default, so callers
        /// must pass it, even as null.
        /// </summary>
        public DatepickerFormElement AddDatePicker(string description, DatePickerType type, DateTime? dateTime,
            string hint = null, int? width = null, bool isFlowBreak = false)
        {
            var elem = new DatepickerFormElement(type)
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                DateTime = dateTime,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(elem);
            return elem;
        }

        /// <summary>
        /// Empty and header elements get no width and no description widening. Neither method
        /// returns the element it creates.
        /// </summary>
        public void AddEmptyElement(bool isFlowBreak = false)
        {
            var emptyElement = new EmptyFormElement();
            emptyElement.IsFlowBreak = isFlowBreak;
            DialogFormElements.Add(emptyElement);
        }

        public void AddHeaderFormElement(string headerText, bool isFlowBreak = false)
        {
            var headerElement = new HeaderFormElement();
            headerElement.Header = headerText;
            headerElement.IsFlowBreak = isFlowBreak;
            DialogFormElements.Add(headerElement);
        }

        /// <summary>
        /// By default the path text can be edited.
        /// </summary>
        public PathSelectorFormElement AddPathSelector(string description, PathSelectorType selectorType,
            string path = null, string hint = null, bool? pathIsTextEditable = true, int? width = null, bool isFlowBreak = false)
        {
            var elem = new PathSelectorFormElement(selectorType)
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                IsFlowBreak = isFlowBreak,
                PathIsTextEditable = pathIsTextEditable,
                Path = path,
            };
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);

            DialogFormElements.Add(elem);
            return elem;
        }

        public ButtonFormElement AddButton(string description, string buttonText, string hint = null,
int? width = null, bool isFlowBreak = false)
        {
            var elem = new ButtonFormElement
            {
                ElementDescription = description,
                ElementHint = hint,
                ElementWidth = width ?? 100,
                IsFlowBreak = isFlowBreak,
                ButtonText = buttonText
            };
            if (description == null)
                elem.ElementWidth = elem.ElementWidth + Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(elem);
            return elem;
        }
        private void FormDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            //Bind the dialog elements to the layout
            FlowLayout.ItemsSource = DialogFormElements;
            // The description is collapsed when the message is null, empty or whitespace, which
            // matches the zero height used in CalculateWidthAndHeight.
            Description.Visibility = string.IsNullOrWhiteSpace(Message) ? Visibility.Collapsed : Visibility.Visible;
         
            // The window is made large before measuring, so that the layout size it reports is not
            // held back by the window's current size.
            Height = 2000;
            Width = 2000;

            // Item1 is the width and Item2 is the height. For example, with a computed size of
            // (320, 325) and AddToHeight 15, Height becomes 340. With OverwriteHeight 400, Height
            // becomes 400 no matter what was computed.
            var calcWidthAndHeight = CalculateWidthAndHeight();
            Height = OverwriteHeight ?? (calcWidthAndHeight.Item2 + (AddToHeight ?? 0));
            Width = OverwriteWidth ?? (calcWidthAndHeight.Item1 + (AddToWidht ?? 0));
            
            //Set the location of the mesagebox to the center of the main window
            var mainWindow = Application.Current?.MainWindow;
            // Centring is skipped when there is no application or main window, or when this dialog
            // is itself the main window.
            if (mainWindow == null || ReferenceEquals(mainWindow, this))
                return;
            // For example, with the main window at Left 100 and Width 1000 and a dialog Width of
            // 320, Left becomes 100 + (1000 − 320) / 2 = 440. If the dialog is wider than the main
            // window, it extends to the left of it.
            Left = mainWindow.Left + (mainWindow.Width - Width) / 2;
            Top = mainWindow.Top + (mainWindow.Height - Height) / 2;

        }

        /// <summary>
        /// Returns (width, height). Example: a layout of 300 x 200 with a
        /// 30-high description gives (320, 325).
        /// </summary>
        private (double, double) CalculateWidthAndHeight()
        {
            //Calculate Height of Flowlayout (Description of DialogElements is to big to calculate it with the Flowlayout

            var size = this.FlowLayout.GetSize();
            // The layout width is widened by 20 to give a margin.
            var width = size.Width + 20;

            // Measuring at the dialog width makes the description wrap at that width. The height
            // limit of 1000 caps how tall the measured description can be.
            Description.Measure(new Size(width, 1000));
            // A blank message counts as zero height, because the description is collapsed in that
            // case.
            var descriptionHeight = string.IsNullOrWhiteSpace(Message) ? 0 : Description.DesiredSize.Height;
            // The extra 40 is a fixed spacing added on top of the layout height and the
            // description height.
            var height = size.Height + descriptionHeight + 40 + 55; //55 Padding of Dialog
           
            return (width, height);
        }

        /// <summary>
        ///     A store that holds the Width of the Description and the Element
        /// </summary>
        [Serializable]
        private class WidthElement
        {
            public WidthElement()
            {
                Id = Guid.NewGuid();
            }

            public Guid Id { get; set; }

            public int? ElementWidth { get; set; }
            public bool IsFlowBreak { get; set; }
            public FrameworkElement LayoutItem { get; set; }
        }

        #endregion
    }
}
