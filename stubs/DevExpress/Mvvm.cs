// Stand-in for DevExpress.Mvvm (DevExpress WPF controls are commercial and not served here): only
// the members that the loading bar uses.
using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Mvvm.UI
{
    public static class WindowFadeAnimationBehavior
    {
        public static readonly DependencyProperty EnableAnimationProperty =
            DependencyProperty.RegisterAttached("EnableAnimation", typeof(bool), typeof(WindowFadeAnimationBehavior));

        public static void SetEnableAnimation(Window window, bool value) => window.SetValue(EnableAnimationProperty, value);
    }
}

namespace DevExpress.Mvvm.Native
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}
