#region

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.CSharp.RuntimeBinder;
using ReadDXF = devDept.Eyeshot.Translators.ReadDXF;

#endregion

namespace PartPreview;

public partial class PartPreviewControl : UserControl
{
    //--------- Eventos actualización UI -----------
    // 1) Definir el evento SaveFile_Complete
    public delegate void SaveFile_CompleteEventHandler(bool _bool);

    public delegate void GetImageFile_CompleteEventHandler(string imgpath);

    public delegate void GetImageFile_ErrorEventHandler(string ex);

    // Si quieres lanzar un evento por si no abre o algo
    public delegate void OpenDXF_CompleteEventHandler(bool _bool);
}
