/*
 * Builds the first step of the DLIS import wizard: a checkable tree of logical files, their frames
 * and the channels in each frame. Each node also carries a read-only table of its properties for
 * display. Checking a node writes the state through to the underlying FRAME or CHANNL, pushes it
 * down to the children and recomputes the three-state check of every ancestor. Every node's
 * PropertyChanged goes to one handler, which makes the selected node the CurrentItem. The next
 * step is built from the same DLISFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using TALBERO.Base;
using TALBERO.Reading;
using TALBERO.Files.DLIS.Core;
using TALBERO.Data;

namespace TALBERO.Files.DLIS.Import
{
    /// <summary>
    /// Первый шаг мастера импорта файлов DLIS - выбор каналов для чтения.
    /// </summary>
    [FirstStep]
    public class DlisSelectCanalViewModel : SelectUserDataViewModel
    {
        /// <summary>
        /// When the file is not correct, this is set to the last logical file item so that its
        /// error table is shown. Otherwise it stays null until a node is selected.
        /// </summary>
        private DlisElementViewModel currentItem;

        public DlisSelectCanalViewModel(DataFile dataFile)
            : base(dataFile)
        {
            // The DataFile is cast through object to DLISFile, and CreateItems then reads its
            // DlisReader.
            LogicalFiles = CreateItems((object)dataFile as DLISFile);
        }

        //Создание элементов списка логических файлов.
        private IList<DlisElementViewModel> CreateItems(DLISFile dlisFile)
        {
            List<DlisElementViewModel> list = new List<DlisElementViewModel>();

            // Logical files are numbered from 1 in their display names. For example, the second
            // one becomes the File resource followed by "2".
            int i = 1;
            foreach (LogicalFile logicalFile in dlisFile.DlisReader.LogicalFiles)
            {
                string file = DLISResources.File;
                file += i.ToString(CultureInfo.CurrentCulture);
                DlisElementViewModel LogicalFileItem = new DlisElementViewModel(file, null);
                LogicalFileItem.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                list.Add(LogicalFileItem);
                // For an incorrect file, every logical file item gets a one-column table holding
                // the error message. Its frames are still added beneath it.
                if (!dlisFile.IsCorrect)
                {
                    LogicalFileItem.DataTable = new DataTable();
                    LogicalFileItem.DataTable.Locale = CultureInfo.CurrentCulture;
                    LogicalFileItem.DataTable.Columns.Add(DLISResources.Error, typeof(string));
                    LogicalFileItem.DataTable.SetReadOnly();
                    LogicalFileItem.DataTable.Rows.Add(DLISResources.FileError);
                    currentItem = LogicalFileItem;
                }
                CreateFramesTreeViewItem(LogicalFileItem, logicalFile);
                i++;
            }
            return list;
        }

        /// <summary>
        /// Создание объектов TreeViewItem по фреймам в дереве Tree.
        /// </summary>
        private void CreateFramesTreeViewItem(DlisElementViewModel LogicalFileItem, LogicalFile logicalFile)
        {
            foreach (FRAME frame in logicalFile.Frames)
            {
                FrameElementViewModel FrameItem = new FrameElementViewModel(frame, LogicalFileItem);
                FrameItem.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                LogicalFileItem.Items.Add(FrameItem);
                // Assigned to the field rather than the property, so loading the model's state
                // neither raises notifications nor propagates to children or parent.
                FrameItem.isChecked = frame.IsChecked;
                CreateCanalsTreeViewItem(FrameItem, frame);
            }
        }

        /// <summary>
        /// Создание объектов TreeViewItem по каналам в дереве Tree.
        /// </summary>
        private void CreateCanalsTreeViewItem(FrameElementViewModel frameitem, FRAME frame)
        {
            // The loop starts at 1, so channel 0 of every frame gets no tree node. The frame's
            // channel count row subtracts one to match.
            for (int i = 1; i < frame.Chanels.Count; i++)
            {
                CHANNL canal = frame.Chanels[i];
                CanalElementViewModel canalitem = new CanalElementViewModel(canal, frameitem);
                // The channel's check state is loaded through the field, so no notification or
                // parent update happens.
                canalitem.isChecked = canal.IsChecked;
                canalitem.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                frameitem.Items.Add(canalitem);
            }
        }

        public override string Title
        {
            get
            {
                // Produces the step text, " 1 ", the from text and " 3", then a newline and the
                // selecting-channels text.
                return DLISResources.step + " 1 " + DLISResources.stepFrom
                    + " 3" + '\n' + DLISResources.SelectingCanals;
            }
        }

        protected override SelectUserDataViewModel Next()
        {
            // Passes the same DLISFile, whose frames and channels now hold the check states set in
            // this step, to the data selection step.
            DLISFile dlisFile = Model as DLISFile;
            return new DlisSelectDataViewModel(dlisFile);
        }

        /// <summary>
        /// Текущее выбранное в дереве состояние элемента.
        /// </summary>
        public DlisElementViewModel CurrentItem
        {
            get { return currentItem; }
            set
            {
                // Raises the notification only on an actual change.
                if (currentItem != value)
                {
                    currentItem = value;
                    RaisePropertyChanged(() => CurrentItem);
                }
            }
        }

        /// <summary>
        /// Список объектов логических файлов.
        /// </summary>
        public IList<DlisElementViewModel> LogicalFiles { get; private set; }


        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DlisElementViewModel element = sender as DlisElementViewModel;
            // Any property change from a selected element, not just a change of IsSelected, makes
            // that element current. Elements that are not selected are ignored.
            if (element != null && element.IsSelected)
            {
                CurrentItem = element;
            }
        }
    }

    #region FileElementViewModel

    /// <summary>
    /// Элемент дерева файла.
    /// </summary>
    public class DlisElementViewModel : TableElementViewModel, INotifyPropertyChanged
    {
        private DlisElementViewModel Parent;
        /// <summary>
        /// Starts checked. Null is the mixed state, shown when only some children are checked.
        /// </summary>
        internal bool? isChecked = true;

        internal DlisElementViewModel(string name, DlisElementViewModel parent = null)
            : base(name)
        {
            Parent = parent;
        }

        /// <summary>
        /// A hook called from the IsChecked setter. The base version does nothing, and the frame
        /// and channel subclasses copy the state to their model object.
        /// </summary>
        virtual internal void CheckedLogicalFileItem()
        {
        }

        public IName Icon { get; set; }
        public bool? IsChecked 
        { 
            get
            {
                return isChecked;
            }
            set
            {
                // This equality guard ends the recursion between children and parent, because
                // setting a value that is already held does nothing.
                if (isChecked != value)
                {
                    isChecked = value;
                    // The model is updated before the change is announced and before children or
                    // parent react.
                    CheckedLogicalFileItem();
                    RaisePropertyChanged("IsChecked");
                    if (Items.Count != 0)
                    {
                        // A null (mixed) state is never pushed down, so the children keep their
                        // individual states.
                        if (IsChecked.HasValue)
                        {
                            CheckedChildren(Items, IsChecked);
                        }
                    }
                    if (Parent != null)
                    {
                        CheckedParent(Parent);
                    }
                }
                
            }
        }


        private static void CheckedChildren(IList<FileElementViewModel> items, bool? isChecked)            
        {
            // foreach casts each item to DlisElementViewModel, so an item of another
            // FileElementViewModel type would throw InvalidCastException. Null entries are
            // skipped.
            foreach (DlisElementViewModel item in items)
            {
                if (item != null)
                {
                    item.IsChecked = isChecked;
                }
            }
        }

        /// <summary>
        /// Derives the parent's state from its children and assigns it through the property. That
        /// assignment in turn recomputes the grandparent.
        /// </summary>
        private static void CheckedParent(DlisElementViewModel parent)
        {
            bool bl = false;
            int num = 0;
            foreach (DlisElementViewModel item in parent.Items)
            {
                if (item.IsChecked == true)
                {
                    num++;
                }
                if (item.IsChecked == null)
                {
                    bl = true;
                }
            }
            // Example with three children: all three checked gives true, and one or two checked
            // gives null. With none checked, one null child gives null; otherwise the result is
            // false.
            if (num == parent.Items.Count)
            {
                // Setting true re-sets each child to true through CheckedChildren, which changes
                // nothing because they are already checked.
                parent.IsChecked = true;
                return;
            }
            if (num > 0)
            {
                parent.IsChecked = null;
                return;
            }
            if (bl)
            {
                parent.IsChecked = null;
                return;
            }
            parent.IsChecked = false;
            return;
        }
    }

    internal class FrameElementViewModel : DlisElementViewModel
    {
        FRAME Frame;

        public FrameElementViewModel(FRAME frame, DlisElementViewModel parent)
            :base(DLISResources.Frame + ": " + frame.Name,parent)
        {
            Frame = frame;
            Icon = new WellLog();
            DataTable = new DataTable();
            DataTable.Locale = CultureInfo.CurrentCulture;
            DataTable.Columns.Add(DLISResources.Parameter, typeof(string));
            DataTable.Columns.Add(DLISResources.Value, typeof(string));
            DataTable.SetReadOnly();
            DataTable.Rows.Add(DLISResources.Name, frame.Name);
            // A DIRECTION that matches neither identifier leaves this cell empty.
            string direction = "";
            if (frame.DIRECTION == DlisIdentifierResource.INCREASING)
            {
                direction = DLISResources.Increasing;
            }
            else if (frame.DIRECTION == DlisIdentifierResource.DECREASING)
            {
                direction = DLISResources.Decreasing;
            }
            DataTable.Rows.Add(DLISResources.Direction, direction);
            string indextype = "";
            if (frame.INDEXTYPE == DlisIdentifierResource.ANGULARDRIFT)
            {
                indextype = DLISResources.AngularDrift;
            }
            else if (frame.INDEXTYPE == DlisIdentifierResource.BOREHOLEDRIFT)
            {
                indextype = DLISResources.BoreholeDrift;
            }
            else if (frame.INDEXTYPE == DlisIdentifierResource.NONSTANDARD)
            {
                indextype = DLISResources.NonStandard;
            }
            else if (frame.INDEXTYPE == DlisIdentifierResource.RADIALDRIFT)
            {
                indextype = DLISResources.RadialDrift;
            }
            else if (frame.INDEXTYPE == DlisIdentifierResource.VERTICALDEPTH)
            {
                indextype = DLISResources.VerticalDepth;
            }
            else
            {
                // Index types not listed above are shown as their raw identifier.
                indextype = frame.INDEXTYPE;
            }
            DataTable.Rows.Add(DLISResources.IndexType, indextype);
            DataTable.Rows.Add(DLISResources.DepthStep, frame.SpacingToString);
            DataTable.Rows.Add(DLISResources.IndexMin, frame.Indexmin);
            DataTable.Rows.Add(DLISResources.IndexMax, frame.Indexmax);
            // The count excludes channel 0, matching the channels that are added to the tree.
            DataTable.Rows.Add(DLISResources.CanalCount, (frame.Chanels.Count - 1).ToString(CultureInfo.CurrentCulture));
        }

        internal override void CheckedLogicalFileItem()
        {
            // Copies the check state, including null, to the FRAME so the selection is kept on the
            // model.
            Frame.IsChecked = isChecked;
        }
    }

    internal class CanalElementViewModel : DlisElementViewModel
    {
        CHANNL canal;
        
        public CanalElementViewModel(CHANNL canal, DlisElementViewModel parent)
            :base(canal.Name,parent)
        {
            this.canal = canal;
            // A first dimension above 1 marks a multi-element channel. Dimension 8 gets the 2D
            // channel icon and dimension 1 gets a curve icon. DIMENSION must have at least one
            // entry.
            if (canal.DIMENSION[0] > 1)
            {
                Icon = new Channel2D();
            }
            else
            {
                Icon = new Curve();
            }
            DataTable = new DataTable();
            DataTable.Locale = CultureInfo.CurrentCulture;
            DataTable.Columns.Add(DLISResources.Parameter, typeof(string));
            DataTable.Columns.Add(DLISResources.Value, typeof(string));
            DataTable.SetReadOnly();
            DataTable.Rows.Add(DLISResources.CanalName, canal.Name);
            DataTable.Rows.Add(DLISResources.LongName, canal.LONGNAME);
            DataTable.Rows.Add(DLISResources.Units, canal.UNITS);
            DataTable.Rows.Add(DLISResources.RepresentationCode, canal.RepresentationcodeToString);
            DataTable.Rows.Add(DLISResources.Dimension, canal.Dimention());
            DataTable.Rows.Add(DLISResources.Axis, canal.Axis);
        }

        internal override void CheckedLogicalFileItem()
        {
            // Copies the check state to the CHANNL so the channel's selection is kept on the
            // model.
            canal.IsChecked = isChecked;
        }
    }

    #endregion
}
