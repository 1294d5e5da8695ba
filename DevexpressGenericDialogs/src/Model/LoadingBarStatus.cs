/*
 * Holds plain data describing a loading bar: LoadingBarStatus carries visibility, text, an
 * optional percentage, a topmost flag and buttons, and LoadingBarButton describes each button's
 * text, visibility, size and click delegate.
 */
namespace DevexpressGenericDialogs.Model
{
    public class LoadingBarButton
    {
        #region Properties

        public delegate void OnClickDelegate();
        public bool Visible { get; set; }
        public string ButtonText { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public OnClickDelegate OnClick { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Width and Height are not set here and stay 0 until assigned.
        /// </summary>
        public LoadingBarButton(string buttonText = null, bool visible = true, OnClickDelegate onClick = null)
        {
            ButtonText = buttonText;
            Visible = visible;
            OnClick = onClick;
        }

        #endregion
    }

    public class LoadingBarStatus
    {
        #region Properties

        public bool Show { get; set; }
        public string DisplayedText { get; set; }
        public int? Percentage { get; set; }
        public bool? TopMost { get; set; }
        public LoadingBarButton[] LoadingBarButtons { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Only show is required; every other setting defaults to null.
        /// </summary>
        public LoadingBarStatus(bool show, string displayedText = null, int? percentage = null, bool? topMost = null, LoadingBarButton[] loadingBarButtons = null)
        {
            Show = show;
            DisplayedText = displayedText;
            Percentage = percentage;
            TopMost = topMost;
            LoadingBarButtons = loadingBarButtons;
        }

        #endregion
    }
}
