/*
 * Reactive Avalonia window typed to UpdateViewModel; the constructor loads its markup-defined
 * layout.
 */
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Windows;

namespace EllieHub;

public partial class UpdateView : ReactiveWindow<UpdateViewModel>
{
    public UpdateView()
    {
        InitializeComponent();
    }
}
