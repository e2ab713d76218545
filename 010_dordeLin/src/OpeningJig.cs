/*
 * Drags a door or opening block reference along two wall lines, placing it on one wall face or the
 * other. The user can cycle the corner it hangs from and, when allowed, the door swing. The
 * constructor sets state and registers a Windows message filter and a PointMonitor handler. Run
 * calls Editor.Drag, which repeatedly calls Sampler to read the cursor and Update to reposition
 * the block. Cleanup must be called afterwards to remove the filter and handler. Tab, Space or the
 * prompt keywords change cornerVectorsIndex or doorCounter, and a swing change shows one tagged
 * polyline in the block definition and hides the others.
 */
using System.Linq;
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using nordeTix;
using Autodesk.AutoCAD.ApplicationServices;

namespace dordeLin
{
	internal class OpeningJig : EntityJig
	{
		/// <summary>
		/// This is static so the nested message filter can reach the running jig. Constructing
		/// another jig replaces it.
		/// </summary>
		private static OpeningJig currentJig;
		private class JigMessageFilter : IMessageFilter
		{
			private int WM_KEYDOWN = 0x100;
			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg == WM_KEYDOWN)
				{
					// Key-downs for Tab (9) and Space (32) are consumed by returning true, so they
					// don't reach the command line. Every other message passes through.
					if ((int)m.WParam == 9)  // TAB key
					{
						currentJig.MoveOffsetIndex();
						// Reassigning the cursor its own position makes the drag sample again, so
						// the change shows without moving the mouse.
						Cursor.Position = Cursor.Position;
						return (true);
					} else if ((int)m.WParam == 32)  // Spacebar key
					{
						if (currentJig.allowSwingChange) currentJig.iterateDoorSwing();
						Cursor.Position = Cursor.Position;
						return (true);
					}
				}
				return false;
			}
		}
		string insertionPointKeyword = "\nInsertion point";
		string swingKeyword = "Swing (Spacebar)";
		string cornerKeyword = "Change corner (Tab key)";
		public Point3d newJigPosition;
		private Document acActiveDoc;
		private Editor acActiveDocEd;
		private double openingWidth;
		private double wallWidth;
		private double angleBtwWalls;
		private Line selectedWallLine, otherWallLine;
		private Vector3d[] cornerVectors;
		private bool allowSwingChange;
		private int cornerVectorsIndex;
		private int doorCounter;
		private bool updateDoorSwing;
		private JigMessageFilter messageFilter;
		public OpeningJig(Document _acActiveDoc, BlockReference br, double _openingWidth, double _wallWidth, double _angleBtwWalls, Line _selectedWallLine, Line _otherWallLine, Vector3d[] _cornerVectors, bool _allowSwingChange)
			: base(br)
		{
			acActiveDoc = _acActiveDoc;
			openingWidth = _openingWidth;
			wallWidth = _wallWidth;
			angleBtwWalls = _angleBtwWalls;
			selectedWallLine = _selectedWallLine;
			otherWallLine = _otherWallLine;
			cornerVectors = _cornerVectors;
			allowSwingChange = _allowSwingChange;
			acActiveDocEd = acActiveDoc.Editor;
			newJigPosition = Point3d.Origin;
			Matrix3d ucs = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
			ucs = ucs.PostMultiplyBy(Matrix3d.Displacement(ucs.Translation));
			Entity.TransformBy(ucs);
			// When angleBtwWalls is above Methods.rad180, the jig starts on corner index 2;
			// otherwise it starts on 0.
			if (angleBtwWalls > Methods.rad180) cornerVectorsIndex = 2;
			else cornerVectorsIndex = 0;
			for (int i = 0; i < cornerVectors.Length; i++) { cornerVectors[i] = cornerVectors[i].TransformBy(ucs); }
			messageFilter = new JigMessageFilter();
			System.Windows.Forms.Application.AddMessageFilter(messageFilter);
			currentJig = this;
			doorCounter = 0;
			// doorCounter is 0 at this point, so this call shows only the LL swing.
			if (allowSwingChange) doorEntityHideUnhide();
			nordeTix.SysVarsSet.setOrthoModeOff();
			acActiveDocEd.PointMonitor += new PointMonitorEventHandler(ed_PointMonitor);
			// Forced pick makes PointMonitor report the entities under the cursor.
			acActiveDocEd.TurnForcedPickOn();
		}
		public BlockReference Entity
		{
			get { return base.Entity as BlockReference; }
		}
		protected override bool Update()
		{
			// Index 0 or 1 always projects onto selectedWallLine, and index 2 or 3 always projects
			// onto otherWallLine. The wall direction test and the angleBtwWalls test only decide
			// which of the two also steps wallWidth off its line. From the selected wall that step
			// is along angleBtwWalls; from the other wall it is along angleBtwWalls plus
			// Methods.rad180. Passing true to GetClosestPointTo projects onto the infinite line,
			// so the block keeps following the cursor past a line's ends.
			if (selectedWallLine.Angle < Methods.rad090 || selectedWallLine.Angle >= Methods.rad270)  // The entire opening block graphic will be updated here each time.
			{
				if (angleBtwWalls < Methods.rad180)
				{
					if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1)
					{
						Entity.Position = selectedWallLine.GetClosestPointTo(newJigPosition, true);  // always on the wall
					}
					else
					{
						Point3d surfacePoint = otherWallLine.GetClosestPointTo(newJigPosition, true);
						surfacePoint = surfacePoint.Polar(angleBtwWalls + Methods.rad180, wallWidth);
						Entity.Position = surfacePoint;
					}
				}
				else
				{
					if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1)
					{
						Point3d surfacePoint = selectedWallLine.GetClosestPointTo(newJigPosition, true); // constrain to surface
						surfacePoint = surfacePoint.Polar(angleBtwWalls, wallWidth);
						Entity.Position = surfacePoint;
					}
					else
						Entity.Position = otherWallLine.GetClosestPointTo(newJigPosition, true);
				}
			}
			else
			{
				if (angleBtwWalls < Methods.rad180)
				{
					if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1)
					{
						Point3d surfacePoint = selectedWallLine.GetClosestPointTo(newJigPosition, true); // constrain to surface
						surfacePoint = surfacePoint.Polar(angleBtwWalls, wallWidth);
						Entity.Position = surfacePoint;
					}
					else
						Entity.Position = otherWallLine.GetClosestPointTo(newJigPosition, true);
				}
				else
				{
					if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1)
					{
						Entity.Position = selectedWallLine.GetClosestPointTo(newJigPosition, true);  // always on the wall
					}
					else
					{
						Point3d surfacePoint = otherWallLine.GetClosestPointTo(newJigPosition, true);
						surfacePoint = surfacePoint.Polar(angleBtwWalls + Methods.rad180, wallWidth);
						Entity.Position = surfacePoint;
					}
				}
			}
			// The swing is applied here, after Sampler or the key filter has set updateDoorSwing.
			// The flag is then cleared so each change is applied once.
			if (allowSwingChange && updateDoorSwing)
			{
				currentJig.doorEntityHideUnhide();
				updateDoorSwing = false;
			}
			return true;
		}
		protected override SamplerStatus Sampler(JigPrompts prompts)
		{
			JigPromptPointOptions jigOpts = new JigPromptPointOptions(insertionPointKeyword);
			jigOpts.UserInputControls = (UserInputControls.GovernedByOrthoMode | UserInputControls.NullResponseAccepted | UserInputControls.NoZeroResponseAccepted | UserInputControls.Accept3dCoordinates | UserInputControls.GovernedByUCSDetect);
			jigOpts.AppendKeywordsToMessage = true;
			if (allowSwingChange) jigOpts.Keywords.Add(swingKeyword);  // option if door swing is allowed
			jigOpts.Keywords.Add(cornerKeyword);  // always have this option		
			PromptPointResult jigRes = prompts.AcquirePoint(jigOpts);
			if (jigRes.Status == PromptStatus.Cancel) return SamplerStatus.Cancel;
			if (jigRes.Status == PromptStatus.Keyword)
			{

				if (jigRes.StringResult.Equals(swingKeyword)) iterateDoorSwing();
				else if (jigRes.StringResult.Equals(cornerKeyword))
					currentJig.MoveOffsetIndex();
			}
			// While a swing change is pending, the position is left unchanged and OK is returned,
			// so Update runs and applies the swing.
			if (!updateDoorSwing) // only if door swing update not manually selected
			{
				Point3d offsetPoint = new Point3d();
				// The sampled point is shifted by corner index. Index 1 or 2 moves it back
				// openingWidth along the block rotation, index 2 or 3 moves it wallWidth at
				// rotation plus Methods.rad090, and index 0 leaves it unshifted. For example,
				// index 2 with openingWidth 36 and wallWidth 6 moves it -36 along the block and 6
				// across it.
				if (cornerVectorsIndex == 1 || cornerVectorsIndex == 2)  // door
					offsetPoint = offsetPoint.Polar(Entity.Rotation, -openingWidth);
				if (cornerVectorsIndex == 2 || cornerVectorsIndex == 3) // posts
					offsetPoint = offsetPoint.Polar(Entity.Rotation + Methods.rad090, wallWidth);
				Vector3d offsetVector = offsetPoint.GetAsVector();
				offsetPoint = jigRes.Value.Add(offsetVector);

				// Check for a change and return SamplerStatus.NoChange if there isn't one.
				if (newJigPosition == offsetPoint) return SamplerStatus.NoChange;
				newJigPosition = offsetPoint;
			}
			return SamplerStatus.OK;
		}
		private static void ed_PointMonitor(object sender, PointMonitorEventArgs e)
		{
			FullSubentityPath[] fsp = e.Context.GetPickedEntities();
			ObjectSnapMasks snap = e.Context.ObjectSnapMask;
			if (snap > 0 && snap != ObjectSnapMasks.End)
			{
			}
		}
		public PromptStatus Run()
		{
			//Prompts for the position
			PromptResult res = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Drag(this);
			// Drag keeps calling Sampler and Update until a point is accepted or the prompt is
			// cancelled.
			return res.Status;
		}
		public void MoveOffsetIndex()
		{
			// The index steps by two modulo the vector count. With four vectors it goes 0→2→0, and
			// an odd index stays odd.
			cornerVectorsIndex = (cornerVectorsIndex + 2) % cornerVectors.Count();
		}
		public void iterateDoorCounter()
		{
			// The counter cycles 0, 1, 2, 3, 0.
			doorCounter = ++doorCounter % 4;
		}
		public void iterateDoorSwing()
		{
			iterateDoorCounter();
			updateDoorSwing = true;
		}
		public void Cleanup()
		{
			// This removes what the constructor added. Without it, the filter keeps swallowing Tab
			// and Space after the drag ends.
			System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
			acActiveDocEd.PointMonitor -= new PointMonitorEventHandler(ed_PointMonitor);
		}
		private void doorEntityHideUnhide()
		{
			// The change is made on entities of the block definition, so every reference to it
			// shows the same swing. doorCounter 0, 1, 2 and 3 show the polyline tagged LL, LR, UR
			// and UL respectively, and the other three are hidden. Entities without a string tag
			// are left alone.
			using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
			{
				BlockReference acBlkRef = Entity;
				BlockTableRecord acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acBlkRef.BlockTableRecord, OpenMode.ForRead);
				foreach (ObjectId attribId in acBlkTblRec)
				{
					string attribString;
					attribString = getDoorSwing(attribId);
					if (attribString != null)
					{
						if (attribString == DoorClass.xDataDoorUL)
						{
							if (currentJig.doorCounter == 3) setDoorSwingVisibility(acTrans, attribId, true);
							else setDoorSwingVisibility(acTrans, attribId, false);
						}
						else if (attribString == DoorClass.xDataDoorUR)
						{
							if (currentJig.doorCounter == 2) setDoorSwingVisibility(acTrans, attribId, true);
							else setDoorSwingVisibility(acTrans, attribId, false);
						}
						else if (attribString == DoorClass.xDataDoorLL)
						{
							if (currentJig.doorCounter == 0) setDoorSwingVisibility(acTrans, attribId, true);
							else setDoorSwingVisibility(acTrans, attribId, false);
						}
						else if (attribString == DoorClass.xDataDoorLR)
						{
							if (currentJig.doorCounter == 1) setDoorSwingVisibility(acTrans, attribId, true);
							else setDoorSwingVisibility(acTrans, attribId, false);
						}
					}
				}
				acTrans.Commit();
			}
		}
		public static string getDoorSwing(ObjectId id)
		{
			// Returns the first ASCII string in the entity's xdata under
			// Commands.psDrawDoorsSoftwareName, or null if there is none.
			ResultBuffer acResBuf = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
			string attribString = null;
			if (acResBuf != null)
			{
				ResultBufferEnumerator acResBufEnums = acResBuf.GetEnumerator();
				while (acResBufEnums.MoveNext())
				{
					TypedValue acTypVal = acResBufEnums.Current;
					if (acTypVal.TypeCode == (int)DxfCode.ExtendedDataAsciiString)
					{
						attribString = acTypVal.Value.ToString();
						return (attribString);
					}
				}
			}
			return (attribString);
		}
		public static void setDoorSwingVisibility(Transaction acTrans, ObjectId id, bool visible)
		{
			Polyline2d acPline2d;
			// Each tagged entity must be a Polyline2d or this cast throws. The entity is opened
			// for write only when its visibility actually changes.
			acPline2d = (Polyline2d)acTrans.GetObject(id, OpenMode.ForRead, false);
			if (acPline2d.Visible != visible)
			{
				acPline2d.UpgradeOpen();
				acPline2d.Highlight();
				acPline2d.Visible = visible;
			}
		}
	}
}
