using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Windows;

namespace EllieHub.Views.Windows;

public class AboutMeView : ReactiveWindow<AboutMeViewModel>
{
    public AboutMeView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Pass false to skip loading the XAML; the window then has no content or bindings.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
            AvaloniaXamlLoader.Load(this);
    }
}
