#region

using System.IO;

#endregion

namespace PartPreview;

public class PartPreviewMaterial
{
    public PartPreviewMaterial(string filePath, string layerName, float rotationAngle)
    {
        FilePath = filePath;
        LayerName = layerName;
        RotationAngle = rotationAngle;
    }

    public PartPreviewMaterial()
    {
        FilePath = string.Empty;
        LayerName = string.Empty;
        RotationAngle = 0f;
    }

    /// <summary>
    /// Gets or sets the material file path.
    /// </summary>
    /// <value>Material file.</value>
    public string FilePath { set; get; }

    public string Name => string.IsNullOrEmpty(FilePath) ? string.Empty : Path.GetFileNameWithoutExtension(FilePath);

    public string FileName => string.IsNullOrEmpty(FilePath) ? string.Empty : Path.GetFileName(FilePath);

    /// <summary>
    /// Gets or sets the name of the layer in the DXF to which the material is applied.
    /// </summary>
    /// <value>Layer name.</value>
    public string LayerName { set; get; }

    public float RotationAngle { set; get; }

    public string FileExtension => string.IsNullOrEmpty(FilePath) ? string.Empty : Path.GetExtension(FilePath);
}
