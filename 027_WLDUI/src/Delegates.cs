using System.Windows.Media.Media3D;

namespace WLDUI
{
    /// <summary>
    /// Delegate for selected object changes
    /// </summary>
    /// <param name="selected">Selected object</param>
    public delegate void SelectedObjectChanged(object selected);

    /// <summary>
    /// Delegate for model selected in some treeView or other view (i.e. for showing parameters of this model in properties grid) 
    /// </summary>
    /// <param name="model">Selected model</param>
    public delegate void Model3DHandler(Model3D model);

}
