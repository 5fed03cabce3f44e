/*
 * Shows the palette of a result visual model and lets a click select that model's geometry.
 * CreatePalett wires the control to the model's PropertyChanged. When Label changes the control
 * rebinds, and a mouse-up raises Selected with the model's GeometryModel.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WLDUI
{
    /// <summary>
    /// Interaction logic for TALBEROPalett3D.xaml
    /// </summary>
    public partial class TALBEROPalett3D : UserControl
    {
        protected ResultVisualModel model;
        public TALBEROPalett3D()
        {
            InitializeComponent();
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Label")
            {
                UpdatePalett();
            }
        }

        public void UpdatePalett()
        {
            // Clearing DataContext first makes every binding read the model again; assigning the
            // same object a second time would not refresh them.
            DataContext = null;
            DataContext = model;
        }

        public static TALBEROPalett3D CreatePalett(ResultVisualModel rvm)
        {
            TALBEROPalett3D palett = new TALBEROPalett3D();
            rvm.PropertyChanged += palett.ModelPropertyChanged;
            palett.model = rvm;
            palett.DataContext = rvm;
            return palett;
        }

        public event Model3DHandler Selected;

        private void TALBEROPalett3D_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (Selected != null)
            {
                Selected(model.GeometryModel);
            }
        }

    }
}
