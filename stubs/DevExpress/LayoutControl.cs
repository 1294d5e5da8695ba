// Stand-in for DevExpress.Xpf.LayoutControl (DevExpress WPF controls are commercial and not served
// here): an items control that lays its items out in a wrapping flow.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    public class FlowLayoutControl : ItemsControl
    {
        public static readonly DependencyProperty IsFlowBreakProperty =
            DependencyProperty.RegisterAttached("IsFlowBreak", typeof(bool), typeof(FlowLayoutControl));

        public static bool GetIsFlowBreak(DependencyObject element) => (bool)element.GetValue(IsFlowBreakProperty);

        public static void SetIsFlowBreak(DependencyObject element, bool value) => element.SetValue(IsFlowBreakProperty, value);

        public FlowLayoutControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        }
    }
}
