// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.ApplicationServices.DocumentCollectionExtension): opening a drawing
// as a document through the document collection (the stand-in keeps no read-only state).
namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class DocumentCollectionExtension
    {
        public static Document Open(this DocumentCollection documents, string fileName, bool forReadOnly) => documents.Open(fileName);
        public static Document Open(this DocumentCollection documents, string fileName) => documents.Open(fileName);
    }
}
