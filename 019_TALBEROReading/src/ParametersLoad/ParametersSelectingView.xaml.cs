/*
 * Code-behind for a parameter selection view. When the source grid gets a TableViewModel as its
 * data context, the grid's columns are rebuilt from that model's column list, with a check box
 * column first. In one-table mode, ID, units and description columns become editable bindings to
 * the row's parameter fields, and the selected-parameters grid and its splitter are collapsed.
 * Other columns show read-only cell values by index. The select and unselect buttons forward to
 * the ParamsViewModel of the element that is the view's DataContext.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TALBERO.Reading.ParametersLoad
{
	public partial class ParametersSelectingView : UserControl
	{
		private TableViewModel model;
		private ParamsViewModel SelectedParametersModel;

		public ParametersSelectingView()
		{
			InitializeComponent();
		}

		private void LoadSourceParametersTableColumns()
		{
			// Clearing first makes each data-context change rebuild the columns rather than append
			// to the old ones.
			SourceParametersTable.Columns.Clear();

			var checkBox = new TALBERO.WPF.Controls.DataGridExtension.
				DataGridCheckBoxMultipleSelectColumn()
			{
				Header = "",
				Binding = new Binding("IsChecked")
				{
					Mode = BindingMode.TwoWay
				}
			};
			SourceParametersTable.Columns.Add(checkBox);

			bool hasDescriptionKind = false;

			// Cell bindings use idx, the position in the model's columns. Grid positions are
			// shifted by one for the check box column, yet each binding still reads the right
			// cell.
			for (int idx = 0; idx < model.Columns.Count; idx++)
			{
				var column = model.Columns.Items[idx];
				if (model.IsOneTable)
				{
					if (column.ColumnKind == ColumnKind.ID)
					{
						SourceParametersTable.Columns.Add(new DataGridTextColumn()
						{
							Header = ParametersLoadResource.ParameterName,
							Binding = new Binding("ParameterName"),
							IsReadOnly = false
						});
					}
					else if (column.ColumnKind == ColumnKind.Units)
					{
						SourceParametersTable.Columns.Add(new DataGridTextColumn()
						{
							Header = column.Header,
							Binding = new Binding("ParameterUnits"),
							IsReadOnly = false
						});
					}
					else if (column.ColumnKind == ColumnKind.Description)
					{
						SourceParametersTable.Columns.Add(new DataGridTextColumn()
						{
							Header = column.Header,
							Binding = new Binding("ParameterDescription"),
							IsReadOnly = false
						});
						hasDescriptionKind = true;
					}
					else
					{
						DataGridTextColumn newColumn = null;
						// A column whose kind can change gets a header control bound to that
						// column, which shows its header text. Other columns get the plain header
						// text.
						if (column.IsKindChanging)
						{
							DataGridCellComboColumnKind control =
								new DataGridCellComboColumnKind();
							control.DataContext = column;
							newColumn = new DataGridTextColumn()
							{
								Header = control,
								Binding = new Binding(
									string.Format("Cells[{0}]", idx)),
								IsReadOnly = true
							};
						}
						else
						{
							newColumn = new DataGridTextColumn()
							{
								Header = column.Header,
								Binding = new Binding(
									string.Format("Cells[{0}]", idx)),
								IsReadOnly = true
							};
						}
						SourceParametersTable.Columns.Add(newColumn);
					}
				}
				else
				{
					DataGridTextColumn newColumn = null;
					if (column.IsKindChanging)
					{
						DataGridCellComboColumnKind control =
							new DataGridCellComboColumnKind();
						control.DataContext = column;
						newColumn = new DataGridTextColumn()
						{
							Header = control,
							Binding = new Binding(
								string.Format("Cells[{0}]", idx)),
							IsReadOnly = true
						};
					}
					else
					{
						newColumn = new DataGridTextColumn()
						{
							Header = column.Header,
							Binding = new Binding(
								string.Format("Cells[{0}]", idx)),
							IsReadOnly = true
						};
					}
					SourceParametersTable.Columns.Add(newColumn);
				}
			}
			// In one-table mode a description column is always present: if the model supplied
			// none, an editable one with the resource header is appended.
			if (model.IsOneTable && hasDescriptionKind == false)
			{
				var descriptionColumn = new DataGridTextColumn()
				{
					Header = ParametersLoadResource.Description,
					Binding = new Binding("ParameterDescription"),
					IsReadOnly = false
				};
				SourceParametersTable.Columns.Add(descriptionColumn);
				hasDescriptionKind = true;
			}
		}

		private void SourceParametersTable_DataContextChanged(object sender,
			DependencyPropertyChangedEventArgs e)
		{
			model = (TableViewModel)e.NewValue;
			if (model != null)
			{
				SelectedParametersModel = model.SelectedParameters;
				// If the grid field is still null at this point, columns are not built in this
				// call.
				if (SourceParametersTable != null)
					LoadSourceParametersTableColumns();
			}
		}

		private void DelSelectedParametrsView_Click(object sender, RoutedEventArgs e)
		{
			ParameterViewModel parameter =
				(ParameterViewModel)SelectedParametersView.CurrentItem;
			// Removal works by unchecking the current row's parameter; when there is no current
			// row, nothing happens.
			if (parameter != null)
			{
				parameter.Unchecked();
			}
		}

		private void SelectedParametersView_Loaded(object sender, RoutedEventArgs e)
		{
			if (SelectedParametersModel != null)
			{
				// The fifth column of the selected-parameters grid takes its header from the
				// parameters model.
				SelectedParametersView.Columns[4].Header =
					SelectedParametersModel.SourceColumnHeader;
			}
			if (model != null && model.IsOneTable)
			{
				// Zero-pixel row heights remove the space the collapsed grid and splitter would
				// otherwise leave.
				SelectedParametersGridRow.Height = new GridLength(0,
					GridUnitType.Pixel);
				GridSplitterRow.Height = new GridLength(0,
					GridUnitType.Pixel);
				SelectedParametersView.Visibility = Visibility.Collapsed;
				Splitter.Visibility = Visibility.Collapsed;
			}
		}

		private void SelectAll_Click(object sender, RoutedEventArgs e)
		{
			var parameters = ((ElementViewModel)this.DataContext).SelectedParameters;
			parameters.SelectAll();
		}

		private void UnselectAll_Click(object sender, RoutedEventArgs e)
		{
			var parameters = ((ElementViewModel)this.DataContext).SelectedParameters;
			parameters.UnselectAll();
		}
	}
}
