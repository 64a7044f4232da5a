/*
 * Reactive user control typed to DependencyButtonViewModel; its constructor only loads the paired
 * markup.
 */
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Controls;

namespace EllieHub.Views.Controls;

public partial class DependencyButton : ReactiveUserControl<DependencyButtonViewModel>
{
    public DependencyButton()
    {
        InitializeComponent();
    }
}
