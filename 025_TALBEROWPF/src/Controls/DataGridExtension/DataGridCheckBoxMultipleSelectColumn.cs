/*
 * Check box column in which clicking one row's box applies the same checked state to every
 * selected row. Display cells are built with the editable check box, so a click toggles the box
 * directly. The box is attached to OnClick while it is loaded and detached when it is unloaded.
 * Rows whose cells have generated content get the box state copied into them. Rows without content
 * have the bound property set directly through TypeDescriptor, following the binding path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;
using System.ComponentModel;

namespace TALBERO.WPF.Controls.DataGridExtension
{
    public class DataGridCheckBoxMultipleSelectColumn : DataGridCheckBoxColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // A cell that already holds a check box reuses it, so regenerating does not replace
            // the element or add handlers again.
            CheckBox chk = cell.Content as CheckBox;
            if (chk != null)
            {
                return chk;
            }

            // Uses the editing element even for display, so the box can be clicked without first
            // entering edit mode.
            chk = base.GenerateEditingElement(cell, dataItem) as CheckBox;

            if (chk != null)
            {
                // Removing the handlers before adding them keeps one subscription each, even if
                // the same box passes through here twice.
                chk.Loaded -= OnLoaded;
                chk.Unloaded -= OnUnloaded;
                chk.Loaded += OnLoaded;
                chk.Unloaded += OnUnloaded;
            }
            return chk;
        }

        /// <summary>
        /// Editing mode reuses the cell's existing check box instead of building a second one.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return cell.Content as CheckBox;
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                checkBox.Click -= OnClick;
            }
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                checkBox.Click += OnClick;
            }
        }

        void OnClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                CheckSelectedItems(checkBox);
            }
        }

        /// <summary>
        /// Does nothing when the column is not attached to a DataGrid. The clicked box itself is
        /// included in the loop when its row is selected.
        /// </summary>
        void CheckSelectedItems(CheckBox checkBox)
        {
            if (this.DataGridOwner == null)
                return;

            foreach (object item in this.DataGridOwner.SelectedItems)
            {
                CheckBox chk = this.GetCellContent(item) as CheckBox;

                if (chk != null)
                {
                    if (chk != checkBox)
                        chk.IsChecked = checkBox.IsChecked;

                    Binding binding = this.Binding as Binding;

                    // With any trigger other than PropertyChanged, the copied IsChecked would not
                    // reach the source on its own, so the cell's binding group is pushed
                    // explicitly.
                    if (binding != null && binding.UpdateSourceTrigger != UpdateSourceTrigger.PropertyChanged)
                    {
                        chk.BindingGroup.UpdateSources();
                    }
                }
                else if(this.Binding != null)
                {
                    Binding binding = this.Binding as Binding;
                    try
                    {
                        UpdateSourceProperty(item, binding.Path.Path, checkBox.IsChecked.Value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Walks a dotted path, reading each segment but the last and setting the last to check.
        /// Example: "Options.Enabled" reads item.Options and then sets Options.Enabled.
        /// </summary>
        static void UpdateSourceProperty(object sourceItem, string path, bool check)
        {
            string[] names = path.Split('.');
            object source = sourceItem;
            for (int i = 0; i < names.Length - 1; i++)
            {
                source = TypeDescriptor.GetProperties(source)[names[i]].GetValue(source);
            }
            TypeDescriptor.GetProperties(source)[names.Last()].SetValue(source, check);
        }
    }
}
