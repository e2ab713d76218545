/*
 * Builds AutoCAD block definitions for a catalog part according to a placement option of 2D, 3D or
 * 2D3D. If a needed block is missing (and both enterprise code and catalog are set), or if an
 * update is requested, the method imports the geometry from DXF files held by
 * CatalogPaletteControl. It then deletes those files and clears their references. For 2D3D it
 * creates a block named blockName that nests a 2D reference, a 3D reference and attribute
 * definitions cloned from the 2D block. If the 3D block is still missing, the user may accept a 2D
 * fallback, which calls the method again with the option set to "2D" and sets the static check2D
 * flag. getNonErasedTableRecordId finds a table record by name while skipping erased records.
 */
using psAcCommon;
using System;
using System.Windows.Forms;

using static nordeTix.Methods;
using Common;
using reg = psCommon.registry;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using IOPath = System.IO.Path;
using Layers = psAcCommon.Layers;

namespace prideRa
{
  class MakePnBlockDefNew2D
  {
    /// <summary>
    /// Read once from the registry; when set, a "Block built." message is printed after a
    /// successful run.
    /// </summary>
    public static bool dev = reg.pmDebugMessagesValueGet();
    /// <summary>
    /// Reset to false at the start of every call and set to true only after the user accepts the 2D
    /// fallback and the recursive 2D call returns.
    /// </summary>
    public static bool check2D = false;

    /// <summary>
    /// acTrans must already be open, because every object created here joins it. For the 2D3D
    /// option, acBlkTbl must be open for write so that the new blockName record can be added. A
    /// blockName that already exists in the table makes that add fail.
    /// </summary>
    public static void makePnBlockDefMethod(string psPlacementOptionsValue, Autodesk.AutoCAD.ApplicationServices.Document acActiveDoc, Autodesk.AutoCAD.DatabaseServices.Database acCurDb, Autodesk.AutoCAD.DatabaseServices.Transaction acTrans, Autodesk.AutoCAD.DatabaseServices.BlockTable acBlkTbl, String psActiveEnterpriseCode, String psCatalog, String psSyladsSymbols, String symbol2d, String symbol3d, String uniqueSpSymbol3D, String blockName, bool updateBlockDefinition)
    {
      // The DXF imports below write their log to log.txt in this temp folder.
      string tempPath = IOPath.GetTempPath();


      check2D = false;

      if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
      {
        Layers.createPs2dLayer();
      }

      String symbol2dLayer = null;
      String symbol3dLayer = null;

      if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
        symbol2dLayer = psAcCommon.Layers.ps2dLayerName;

      // A pure 2D placement with no usable 2D symbol name returns before anything is imported or
      // created.
      if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !Common.valid.str(symbol2d))
        return;


      // ids collects the attribute definitions of the 2D block; newIDs receives the ids of their
      // clones, which the 2D3D block later takes over.
      ObjectIdCollection ids = new ObjectIdCollection();
      ObjectIdCollection newIDs = new ObjectIdCollection();

      // Import runs when a block the option needs is missing and both codes are valid, or whenever
      // updateBlockDefinition is true, whatever the codes are. Example: option 2D3D with symbol2d
      // present and uniqueSpSymbol3D missing runs the import. For option 3D, nothing is imported
      // when symbol3d equals uniqueSpSymbol3D, even if that block is missing.
      if (((((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !acBlkTbl.Has(symbol2d)) ||
          (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) && ((!acBlkTbl.Has(symbol3d) ||
                                                                 !acBlkTbl.Has(uniqueSpSymbol3D)) && symbol3d != uniqueSpSymbol3D)) ||
           (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) &&
           (!acBlkTbl.Has(symbol2d) || !acBlkTbl.Has(symbol3d) || !acBlkTbl.Has(uniqueSpSymbol3D)))) &&
          Common.valid.str(psActiveEnterpriseCode) && Common.valid.str(psCatalog))) ||
          updateBlockDefinition)
      {
        if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
        {

          if (CatalogPaletteControl.dxf2dFileInfo != null)
          {
            if (CatalogPaletteControl.dxf2dFileInfo.Exists)
            {
              // A side database with no default drawing and no document; it only holds the
              // imported DXF and is disposed in finally even if DxfIn or Insert throws.
              Database acSrcDb = new Autodesk.AutoCAD.DatabaseServices.Database(false, true);
              try
              {
                acSrcDb.DxfIn(CatalogPaletteControl.dxf2dFileInfo.FullName, tempPath + "log.txt");
                // The whole imported drawing becomes a block definition named symbol2d in the
                // current drawing.
                acCurDb.Insert(symbol2d, acSrcDb, false);
              }
              finally
              {
                acSrcDb.Dispose();
              }

              // Add blockicon command for each new block definition
              using (ResultBuffer acRbBlk = new ResultBuffer())
              {
                // The BLOCKICON command with the block name as its argument is sent through
                // acedCmd to build the preview icon; when isAutoCAD() is false, it is skipped.
                acRbBlk.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                acRbBlk.Add(new TypedValue((int)LispDataType.Text, symbol2d));

                // Execute the commands to build the preview icon
                if (isAutoCAD())
                  acedCmd(acRbBlk.UnmanagedObject);
              }
            }
          }
        }

        if (CatalogPaletteControl.dxf2dFileInfo != null)
        {
          // The 2D DXF is deleted whenever it exists, even when the option did not import it, such
          // as for option 3D.
          if (CatalogPaletteControl.dxf2dFileInfo.Exists) System.IO.File.Delete(CatalogPaletteControl.Dxf2DFilePath);
        }


        if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
        {

          if (CatalogPaletteControl.dxf3dFileInfo != null)
          {
            if (CatalogPaletteControl.dxf3dFileInfo.Exists)
            {
              Database acSrcDb = null;
              if (CatalogPaletteControl.dxf3dFileInfo.Exists)
              {
                acSrcDb = new Autodesk.AutoCAD.DatabaseServices.Database(false, true);
                acSrcDb.DxfIn(CatalogPaletteControl.dxf3dFileInfo.FullName, tempPath + "log.txt");
                // The 3D geometry is stored under uniqueSpSymbol3D, not symbol3d; the later
                // lookups and the 3D reference use this name.
                acCurDb.Insert(uniqueSpSymbol3D, acSrcDb, updateBlockDefinition);

                acSrcDb.Dispose();
              }


              // Add blockicon command for each new block definition
              using (ResultBuffer acRbBlk = new ResultBuffer())
              {
                acRbBlk.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                acRbBlk.Add(new TypedValue((int)LispDataType.Text, uniqueSpSymbol3D));

                // Execute the commands to build the preview icon
                if (isAutoCAD())
                  acedCmd(acRbBlk.UnmanagedObject);
              }
            }
          }
        }

        if (CatalogPaletteControl.dxf3dFileInfo != null)
        {
          if (CatalogPaletteControl.dxf3dFileInfo.Exists) System.IO.File.Delete(CatalogPaletteControl.Dxf3DFilePath);
        }
        // Both references are cleared because the files behind them have just been deleted, so a
        // later call will not read them again.
        CatalogPaletteControl.dxf2dFileInfo = CatalogPaletteControl.dxf3dFileInfo = null;

        // This runs after any import. If a needed block is still absent, a message is printed and
        // the method returns without placing anything.
        if ((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !acBlkTbl.Has(symbol2d)) ||
            ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) ||
              psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && !acBlkTbl.Has(uniqueSpSymbol3D)))
        {
          // The 2D message wins: if symbol2d and uniqueSpSymbol3D are both missing, only the 2D
          // message is printed and no fallback is offered.
          if (!acBlkTbl.Has(symbol2d))
          {
            Autodesk
                .AutoCAD
                .ApplicationServices
                .Core
                .Application
                .DocumentManager
                .MdiActiveDocument
                .Editor
                .WriteMessage(string.Format("\n2D Block not found: {0}", symbol2d));
          }
          else if (!acBlkTbl.Has(uniqueSpSymbol3D))
          {
            Autodesk
            .AutoCAD
            .ApplicationServices
            .Core
            .Application
            .DocumentManager
            .MdiActiveDocument
            .Editor
            .WriteMessage(string.Format("\n3D Block not found: {0}", uniqueSpSymbol3D));

            // Offered only when the 2D block exists but the 3D one does not; choosing Cancel
            // simply returns.
            string msg = "This part does not have 3D" + "\n" + " Press OK to insert in 2D";

            DialogResult result = MessageBox.Show(msg, "Warning !", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.OK)
            {
              // The stored option is "2D" during the recursive call; afterwards it is set to
              // "2D3D", whatever it was before.
              psCommon.registry.psPlacementOptionSet("2D");
              makePnBlockDefMethod("2D", acActiveDoc, acCurDb, acTrans, acBlkTbl, CatalogPaletteControl.CatalogCode, CatalogPaletteControl.EnterpriseCode, psSyladsSymbols, symbol2d, symbol3d, uniqueSpSymbol3D, blockName, updateBlockDefinition);
              check2D = true;
              psCommon.registry.psPlacementOptionSet("2D3D");
            }
          }
          return;
        }
      }

      // Current space is opened for write so that entities can be appended to it.
      BlockTableRecord currentSpace = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
      BlockTableRecord btr2d = null;
      BlockReference blockRef2d = null;

      // The 2D reference and the attribute list are built only for 2D3D and only when the 2D block
      // exists; for other options, ids stays empty.
      if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) & acBlkTbl.Has(symbol2d))
      {
        btr2d = (BlockTableRecord)acTrans.GetObject(acBlkTbl[symbol2d], OpenMode.ForRead);
        // Create a new block reference
        blockRef2d = new BlockReference(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), btr2d.ObjectId);
        // Assign the layer of the original block
        if (layerTools.Methods.existLayer(symbol2dLayer))
          blockRef2d.Layer = symbol2dLayer;

        if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
        {
          currentSpace.AppendEntity(blockRef2d);
          acTrans.AddNewlyCreatedDBObject(blockRef2d, true);
        }

        // We need to collect the attribute
        // definitions, in order to add refs to
        // new block
        foreach (ObjectId id in btr2d)
        {
          Autodesk.AutoCAD.DatabaseServices.Entity ent = (Autodesk.AutoCAD.DatabaseServices.Entity)acTrans.GetObject(id, OpenMode.ForRead);

          {
            string tmpRxcDxfName = ent.GetRXClass().DxfName;
            // Only entities whose DXF class name is ATTDEF are kept; the as-cast adds a check on
            // the actual type.
            if (tmpRxcDxfName == "ATTDEF")
            {
              AttributeDefinition attDef = ent as AttributeDefinition;
              if (attDef != null)
                ids.Add(id);
            }
          }
        }
      }


      BlockTableRecord btr3d = null;
      BlockReference blockRef3d = null;

      if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && acBlkTbl.Has(uniqueSpSymbol3D))
      {
        btr3d = (BlockTableRecord)acTrans.GetObject(acBlkTbl[uniqueSpSymbol3D], OpenMode.ForRead);

        // The reference is built from the non-erased record with this name, in case the indexer
        // returns an erased entry left by a redefinition.
        ObjectId block3dId = (getNonErasedTableRecordId(acBlkTbl.Id, uniqueSpSymbol3D));
        blockRef3d = new BlockReference(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), block3dId);

        // Assign the layer of the original block
        if (layerTools.Methods.existLayer(symbol3dLayer))
          blockRef3d.Layer = symbol3dLayer;
        // For pure 3D the reference was only built and is disposed; nothing is appended for it.
        if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
          blockRef3d.Dispose();

        IdMapping iMap = new IdMapping();
        // The attribute definitions are cloned into current space as their owner. For 2D3D, the
        // block built below takes them over through AssumeOwnershipOf. With an empty ids, nothing
        // is cloned.
        acCurDb.DeepCloneObjects(ids, acCurDb.CurrentSpaceId, iMap, false);

        foreach (IdPair ip in iMap)
        {
          // Only primary pairs are kept, meaning the objects cloned directly, not dependents
          // cloned along with them.
          if (ip.IsPrimary)
          {
            Autodesk.AutoCAD.DatabaseServices.Entity entC = (Autodesk.AutoCAD.DatabaseServices.Entity)acTrans.GetObject(ip.Value, OpenMode.ForRead);
            if (entC != null)
              newIDs.Add(entC.ObjectId);
          }
        }
      }

      if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
      {
        // A new record is added under blockName with its origin at 0,0,0 to hold the nested 2D and
        // 3D references.
        BlockTableRecord tableRecord = new BlockTableRecord();
        tableRecord.Name = blockName;
        tableRecord.Origin = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);
        acBlkTbl.Add(tableRecord);
        acTrans.AddNewlyCreatedDBObject(tableRecord, true);

        if (blockRef2d != null)
        {
          tableRecord.AppendEntity(blockRef2d);
          acTrans.AddNewlyCreatedDBObject(blockRef2d, true);
        }

        // The cloned attribute definitions are moved into the new block only when the 3D reference
        // exists, since newIDs is filled only in that branch.
        if (blockRef3d != null)
        {
          tableRecord.AppendEntity(blockRef3d);
          tableRecord.AssumeOwnershipOf(newIDs);
          acTrans.AddNewlyCreatedDBObject(blockRef3d, true);
        }

      }

      // Add BlockIcon command to block.
      if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
        runBlockIconCommand(blockName);

      if (dev) if (acBlkTbl.Has(blockName))
          Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nBlock built.");
    }

    /// <summary>
    /// Returns the id of a non-erased record whose name matches Name without regard to case. It
    /// returns ObjectId.Null when the name is absent, and returns the indexer's erased id when no
    /// live record matches. It reads through its own transaction on the table's database.
    /// </summary>
    public static ObjectId getNonErasedTableRecordId(ObjectId TableId, string Name)
    {
      // instantiate the NULL object id
      ObjectId res = ObjectId.Null;

      using (Transaction tr = TableId.Database.TransactionManager.StartTransaction())
      {
        SymbolTable lt = (SymbolTable)tr.GetObject(TableId, OpenMode.ForRead);

        if (lt.Has(Name))
        {
          res = lt[Name];

          // quick check
          if (!res.IsErased)
            return res;

          // main loop
          foreach (ObjectId id in lt)
          {
            // we need to check this for performance reasons.
            if (!id.IsErased)
            {
              SymbolTableRecord ltr = (SymbolTableRecord)tr.GetObject(id, OpenMode.ForRead);

              // The third argument makes the comparison ignore case, so "Valve" and "VALVE" count
              // as the same name.
              if (string.Compare(ltr.Name, Name, true) == 0)
                return id;
            }
          }
        }
      }
      return res;
    }





  }
}
