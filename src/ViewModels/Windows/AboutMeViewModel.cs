using System.Diagnostics;
using ReactiveUI;

namespace EllieHub.ViewModels.Windows;

/// <summary>
/// View-model of the About window.
/// </summary>
public class AboutMeViewModel : ReactiveObject
{
    /// <summary>
    /// Opens <paramref name="url"/> in the desktop's default browser.
    /// </summary>
    public void OpenUrl(string url)
        => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
}
