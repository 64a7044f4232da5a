/*
 * Reactive user control typed to FakeConsoleViewModel; its constructor only loads the paired
 * markup.
 */
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Controls;

namespace EllieHub.Views.Controls;

public partial class FakeConsole : ReactiveUserControl<FakeConsoleViewModel>
{
    public FakeConsole()
    {
        InitializeComponent();
    }
}
