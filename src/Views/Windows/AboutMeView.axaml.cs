/*
 * A ReactiveUI window typed to AboutMeViewModel that loads its markup when constructed.
 */
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Windows;

namespace EllieHub.Views.Windows;

public partial class AboutMeView : ReactiveWindow<AboutMeViewModel>
{
    public AboutMeView()
    {
        // Builds the controls from the markup before anything can use them.
        InitializeComponent();
    }
}
