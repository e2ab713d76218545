/*
 * Shows a drawing entity either live in a Windows Forms panel or as a one-off bitmap, using the
 * graphics manager of the active document. The constructor builds a device on the panel's window
 * handle and attaches a view that holds the entity in a model. It then frames the view on the
 * entity's extents and hooks the panel's Paint event, so every repaint re-renders the view.
 * GetBitmap follows the same steps on an off-screen device, returns the rendered image and
 * disposes everything it created. Dispose unhooks Paint and releases the view, model and device.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Drawing;
using System.Windows.Forms;
using DPoint3d = Autodesk.AutoCAD.Geometry.Point3d;
using DVector3d = Autodesk.AutoCAD.Geometry.Vector3d;

namespace prideRa
{
    public  class EntityViewManager : IDisposable
    {

        /// <summary>
        /// This is resolved on every access, so a document must be active whenever the constructor
        /// or GetBitmap runs; a null MdiActiveDocument throws NullReferenceException here.
        /// </summary>
        private static Autodesk.AutoCAD.GraphicsSystem.Manager GraphicsManager
        {
            get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.GraphicsManager; }
        }

        private Autodesk.AutoCAD.GraphicsSystem.Device _device;
        /// <summary>
        /// The view is created with the instance and reused for every repaint, while the device and
        /// model are built in the constructor.
        /// </summary>
        private Autodesk.AutoCAD.GraphicsSystem.View _view = new Autodesk.AutoCAD.GraphicsSystem.View();
        private Autodesk.AutoCAD.GraphicsSystem.Model _model;
        private System.Windows.Forms.Panel _control;


        public EntityViewManager(Entity ent, Panel control, Autodesk.AutoCAD.GraphicsSystem.GraphicsKernel gk)
        {
            _device = GraphicsManager
              .CreateAutoCADDevice(gk,
                                  control.Handle);
            _device.OnSize(control.Size);
            _device.BackgroundColor = control.BackColor;
            _device.Add(_view);

            _model = GraphicsManager.CreateAutoCADModel(gk);

            _view.Add(ent, _model);

            // The view is framed before the first Update, so the first render already fits the
            // entity.
            SetView(_view, ent);

            _view.Update();

      

            // Repaints of the panel drive the view from here on, until Dispose removes this
            // handler.
            _control = control;
            _control.Paint += control_Paint;
        }

        public static Bitmap GetBitmap(Entity ent, Size size, System.Drawing.Color backgroundColor,GraphicsKernel gk)
        {
            // The bitmap comes from RenderToImage, and the requested size
            // reaches the render through device.OnSize.
            Bitmap bit = null;
            using (var view = new Autodesk.AutoCAD.GraphicsSystem.View())
            {
                using (var device =GraphicsManager.CreateAutoCADOffScreenDevice(gk))
                {
                    using (var model = GraphicsManager.CreateAutoCADModel(gk))
                    {

                        view.Add(ent, model);
                        device.Add(view);
                        device.OnSize(size);
                        device.BackgroundColor = backgroundColor;

                        // Full render is requested only for the off-screen image; the panel device
                        // keeps its default render type.
                        device.DeviceRenderType = RendererType.FullRender;

                        SetView(view, ent);

                        bit = view.RenderToImage();

                        // This clears the device's views before the using blocks dispose the
                        // model, the device and the view.
                        device.EraseAll();
                    }
                }
            }

            return bit;
        }
     

        /// <summary>
        /// The camera looks down the Z axis from one unit above the centre of the extents, with Y
        /// as up. Width and height are the X and Y spans plus one, so a point-sized entity still
        /// gets a 1 by 1 field. For example, extents (0,0) to (10,4) give centre (5,2) and an 11 by
        /// 5 field.
        /// </summary>
        static void SetView(Autodesk.AutoCAD.GraphicsSystem.View view,Entity ent)
        {
            
            Extents3d exts = ent.GeometricExtents;

            DPoint3d center = exts.MinPoint + 0.5 * (exts.MaxPoint - exts.MinPoint);
            DPoint3d pos = center + DVector3d.ZAxis;
            double width = Math.Abs(exts.MaxPoint.X - exts.MinPoint.X + 1);
            double height = Math.Abs(exts.MaxPoint.Y - exts.MinPoint.Y + 1);
            view.SetView(
              pos,
              center,
              DVector3d.YAxis,
              width,
              height
            );
        }


        private void control_Paint(object sender, PaintEventArgs e)
        {
            // Invalidate marks the view dirty, so Update redraws it even when the model has not
            // changed.
            _view.Invalidate();
            _view.Update();
        }


        public void Dispose()
        {
            // Paint is unhooked first, so no repaint reaches the view while it is being torn down.
            _control.Paint -= control_Paint;
            _control.Invalidate();

            // The view is detached from the device and emptied before the model, the view and the
            // device are disposed.
            _device.Erase(_view);
            _view.EraseAll();
            _model.Dispose();
            _view.Dispose();
            _device.Dispose();
        }

    }


}
