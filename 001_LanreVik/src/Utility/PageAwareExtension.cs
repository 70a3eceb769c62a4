/*
 * Finds the Page that holds a MAUI element by walking up its Parent chain. Where a link is still
 * missing, it blocks until that Parent is set. The lifecycle helper runs this lookup on a
 * background task and then subscribes the given handlers to the page's Appearing and Disappearing
 * events.
 */
using System.ComponentModel;
using Microsoft.Maui.Controls;

namespace LanreVik.Utility;

public static class PageAwareExtension
{
    public static void AttachLifecycleToPage(this Element element, EventHandler? onAppearing = null, EventHandler? onDisappearing = null)
    {
        // GetPage can block while the element is not yet attached, so the lookup runs on a started
        // Task. The handlers are attached some time after this method returns, and nothing awaits
        // that task.
        var task = new Task(() =>
        {
            var page = element.GetPage();
            if (page == null)
            {
                return;
            }
            if (onAppearing != null)
            {
                page.Appearing += onAppearing;
            }
            if (onDisappearing != null)
            {
                page.Disappearing += onDisappearing;
            }
        });
        task.Start();
    }

    public static Page? GetPage(this Element element, int timeout = -1)
    {
        if (element is Page)
        {
            return (Page) element;
        }
        var parent = element;
        while (true)
        {
            if (parent.Parent == null)
            {
                // When this element has no Parent yet, the loop waits for a PropertyChanged on
                // "Parent" with a non-null value. The timeout is in milliseconds: -1 waits with no
                // limit, and otherwise a TimeoutException ends the search.
                var signal = new AutoResetEvent(false);
                PropertyChangedEventHandler? propertyChangedEventHandler = (sender, args) =>
                {
                    var e = (Element)sender;
                    if (args.PropertyName == "Parent" && e.Parent != null)
                    {
                        signal.Set();
                    }
                };
                parent.PropertyChanged += propertyChangedEventHandler;
                var signalTriggered = signal.WaitOne(timeout);
                if (!signalTriggered)
                {
                    throw new TimeoutException("Cannot find the parent of the element");
                }
                parent.PropertyChanged -= propertyChangedEventHandler;
            }
            parent = parent.Parent;
            if (parent is Page)
            {
                return (Page) parent;
            }
        }
    }
}
