/*
 * Presents the stored templates as view models, both as a flat list and as a tree grouped by file
 * format, and tracks the selected one. Every add to or remove from Templates goes through
 * OnTemplatesCollectionChanged. That handler keeps FormatTemplates.Templates in step, makes added
 * names unique and rebuilds the tree. Tree nodes and template view models report selection through
 * IsSelectedChanged, which sets CurrentTemplate, and the copy, delete and rename commands act on
 * CurrentTemplate. Import and export go through FormatTemplates, and Save writes the shared
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Documents;
using Microsoft.Practices.Prism.Commands;
using TALBERO.Tmpl.Templates.Parameters;
using TALBERO.WPF.ViewModels;

namespace TALBERO.Tmpl.Templates.ViewModels
{
    public class TemplatesViewModel : ViewModel
    {
        public TemplatesViewModel()
        {
            // The view models are added before CollectionChanged is subscribed, so loading the
            // stored templates does not rename them or add them to FormatTemplates a second time.
            foreach (ParametersTemplate parametersTemplate in FormatTemplates.Templates)
                Templates.Add(new ParametersTemplateViewModel(parametersTemplate));

            CreateTree();

            templates.CollectionChanged += OnTemplatesCollectionChanged; ;
            // All three commands use IsExistCurrentTemplate as their can-execute check, so they
            // apply only while a template, not a format node, is current.
            CopyCommand = new DelegateCommand(OnCopyCommand, IsExistCurrentTemplate);
            DelCommand = new DelegateCommand(OnDelCommand, IsExistCurrentTemplate);
            RenameCommand = new DelegateCommand(OnRenameCommand, IsExistCurrentTemplate);
        }

        protected override void UnsubscribeEvents()
        {
            if (templates != null)
            {
                templates.CollectionChanged -= OnTemplatesCollectionChanged;
            }
        }

        private readonly ObservableCollection<ParametersTemplateViewModel> templates = new ObservableCollection<ParametersTemplateViewModel>();

        public IList<ParametersTemplateViewModel> Templates
        {
            get { return templates; }
        }

        private ParametersTemplateViewModel currentTemplate;

        public ParametersTemplateViewModel CurrentTemplate
        {
            get { return currentTemplate; }
            set
            {
                if (value != currentTemplate)
                {
                    currentTemplate = value;

                    // Marks the new current template as selected so the tree shows it. The check
                    // skips this when the selection already came from the tree.
                    if (currentTemplate != null && !currentTemplate.IsSelected)
                        currentTemplate.IsSelected = true;

                    RaisePropertyChanged(() => CurrentTemplate);
                }
            }
        }

        public static string TemplatesFileFilter
        {
            get
            {
                return TemplateResource.Templates + TemplateResource.TemplatesFileFilter;
            }
        }

        private IList<TreeViewFormatTemplatesViewModel> templatesTree = new List<TreeViewFormatTemplatesViewModel>();

        public IList<TreeViewFormatTemplatesViewModel> TemplatesTree
        {
            get { return templatesTree; }
        }

        public DelegateCommand CopyCommand { get; private set; }

        private void OnCopyCommand()
        {
            // Adding the copy runs OnTemplatesCollectionChanged, which gives it a unique name,
            // stores its model, rebuilds the tree, makes it current and opens its name for
            // editing.
            var newTemplate = new ParametersTemplateViewModel(CurrentTemplate);
            Templates.Add(newTemplate);
            CurrentTemplate = newTemplate;
        }

        public DelegateCommand DelCommand { get; private set; }

        private void OnDelCommand()
        {
            // Removal runs OnTemplatesCollectionChanged, which removes the model from
            // FormatTemplates and rebuilds the tree.
            Templates.Remove(CurrentTemplate);
            CurrentTemplate = null;
        }

        public DelegateCommand RenameCommand { get; private set; }

        private void OnRenameCommand()
        {
            CurrentTemplate.IsNameEditing = true;
        }

        private bool IsExistCurrentTemplate()
        {
            return CurrentTemplate != null;
        }

        #region Import - Export

        public static bool Export(string fileName, IEnumerable<ParametersTemplateViewModel> templates)
        {
            return FormatTemplates.Save(fileName, templates.Select(model => model.Template));
        }

        /// <summary>
        /// Returns null when the file could not be read. Otherwise it wraps each template without
        /// adding it anywhere, leaving that to Import.
        /// </summary>
        public static IEnumerable<ParametersTemplateViewModel> LoadTemplates(string fileName)
        {
            IEnumerable<ParametersTemplate> importedTemplates = FormatTemplates.Load(fileName);
            if (importedTemplates != null)
            {
                var templates = new List<ParametersTemplateViewModel>();
                foreach (ParametersTemplate importedTemplate in importedTemplates)
                {
                    templates.Add(new ParametersTemplateViewModel(importedTemplate));
                }
                return templates;
            }
            return null;
        }

        public void Import(IEnumerable<ParametersTemplateViewModel> importedTemplates)
        {
            // Each Add raises its own CollectionChanged, so every imported template is renamed if
            // needed and stored, and the tree is rebuilt once per item. The last imported template
            // ends up current with its name in edit mode.
            foreach (ParametersTemplateViewModel importedTemplate in importedTemplates)
            {
                Templates.Add(importedTemplate);
            }
        }

        #endregion

        #region Static

        internal static void Save()
        {
            FormatTemplates.Save();
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds a new list of format nodes, which is why the property is raised at the end.
        /// Templates with an empty format go under the NoFormat label, and nodes appear in the
        /// order their format first occurs. For example, A "LAS", B "" and C "LAS" give nodes LAS
        /// [A, C] and NoFormat [B].
        /// </summary>
        private void CreateTree()
        {
            templatesTree = new List<TreeViewFormatTemplatesViewModel>();

            foreach (ParametersTemplateViewModel pattern in templates)
            {
                string patternFormat = pattern.FileFormat;
                if (string.IsNullOrEmpty(patternFormat))
                {
                    patternFormat = TemplateResource.NoFormat;
                }

                var canAdd = false;
                foreach (TreeViewFormatTemplatesViewModel treeModel in TemplatesTree)
                {
                    if (treeModel.Format == patternFormat)
                    {
                        canAdd = true;
                        pattern.IsSelectedChanged += IsSelectedChanged;
                        treeModel.Templates.Add(pattern);
                        break;
                    }
                }

                if (!canAdd)
                {
                    var treeModel = new TreeViewFormatTemplatesViewModel(patternFormat);
                    treeModel.IsSelectedChanged += IsSelectedChanged;
                    TemplatesTree.Add(treeModel);
                    pattern.IsSelectedChanged += IsSelectedChanged;
                    treeModel.Templates.Add(pattern);
                }
            }

            RaisePropertyChanged(() => TemplatesTree);
        }

        private void OnTemplatesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    ParametersTemplateViewModel newItem = null;
                    foreach (ParametersTemplateViewModel pattern in e.NewItems)
                    {
                        // The name is made unique against the shared collection before the model
                        // is added to it.
                        string uniqueName = FormatTemplates.Templates.GenerateUniqueName(pattern.Name, "");
                        pattern.Name = uniqueName;
                        FormatTemplates.Templates.Add(pattern.Template);
                        newItem = pattern;
                    }
                    // newItem is the last template in NewItems; it becomes current and its name is
                    // opened for editing.
                    CreateTree();
                    CurrentTemplate = newItem;
                    newItem.IsNameEditing = true;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ParametersTemplateViewModel pattern in e.OldItems)
                    {
                        FormatTemplates.Templates.Remove(pattern.Template);
                    }
                    CreateTree();
                    break;
                // Replace, move and reset changes are not mirrored into FormatTemplates.
                default:
                    break;
            }
        }

        private void IsSelectedChanged(object sender, PropertyChangedEventArgs e)
        {
            // Choosing a template makes it current. Choosing a format node clears CurrentTemplate,
            // which leaves the template commands without a target.
            if (sender is ParametersTemplateViewModel)
            {
                CurrentTemplate = (ParametersTemplateViewModel)sender;
            }
            else if (sender is TreeViewFormatTemplatesViewModel)
            {
                CurrentTemplate = null;
            }

            // Any rename in progress ends when the selection changes.
            foreach (ParametersTemplateViewModel parametersTemplateModel in templates)
                parametersTemplateModel.IsNameEditing = false;

            RaisePropertyChanged("CurrentTemplate");
        }
        #endregion
    }
}
