/*
 * Passes spinner presses on this config control to its view model's max log size handler.
 */
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Controls;

namespace EllieHub.Views.Controls;

public partial class ConfigView : ReactiveUserControl<ConfigViewModel>
{
    public ConfigView()
    {
        InitializeComponent();
    }

    private void ButtonSpun(object? sender, SpinEventArgs eventArgs)
    {
        // A spin before a view model is attached is ignored.
        ViewModel?.SpinMaxLogSizeAsync(eventArgs.Direction);
    }
}
