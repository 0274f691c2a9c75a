/*
 * Places roof accessory components in the active Revit document through a repeated dialog. Execute
 * shows a form on each pass, stores the chosen component and its parameter values in fields, and
 * looks up the family symbol. Inside one transaction group it either places along picked walls or
 * places freely on a picked roof. Along walls, the component's category picks one of three
 * routines: line-based gutters between two parallel walls, line-based pieces on wall faces sized
 * to nearby generic models, or Revit gutters whose type is matched or duplicated by a name built
 * from the form values. Each placement runs in its own inner transaction. The helpers read the two
 * form fields, so those fields must be set before any helper runs.
 */
using Assist;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;
using WelviVio.Revit;
using HYRGeometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RoofComponents
{
	/// <summary>
	/// Manual mode means the code opens every transaction and group itself, as Execute and each
	/// creation routine do.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
    public class RoofComponentsManage
    {
		private UIApplication uiapp;
		private UIDocument uidoc;
		private Document doc;
		/// <summary>
		/// Opened by EditFamily on each accepted pass and closed without saving once the group
		/// commits.
		/// </summary>
		private Document famDoc;
		/// <summary>
		/// Set from the form on each accepted pass.
		/// </summary>
		private RoofComponents currentFamilyPar;
		/// <summary>
		/// Form values whose strings GetCurrParPath joins into type names, and whose count
		/// SetFamilyPar uses to choose a parameter value.
		/// </summary>
		private Dictionary<int, string> dicFormPar;
		/// <summary>
		/// Caches the application, the active UI document and its document, so an active document
		/// must exist when the command runs.
		/// </summary>
		public RoofComponentsManage(ExternalCommandData cmdData)
		{
			uiapp = cmdData.Application;
			uidoc = uiapp.ActiveUIDocument;
			doc = uidoc.Document;
		}

		/// <summary>
		/// Returns Succeeded only after the user closes the form without OK. It returns Cancelled
		/// when no symbol is found and Failed when a pass throws, after rolling back that pass's
		/// group.
		/// </summary>
		public Result Execute()
        {
            try
            {
				bool isShow = true;
				while (isShow)
				{
					RoofComponentsForm form = new RoofComponentsForm(uiapp);
					form.ShowDialog();
					// A fresh group is made for each pass but started only after OK, so closing
					// the form leaves nothing to roll back.
					TransactionGroup transactionGroup = new TransactionGroup(doc, "RoofComponents");
                    try
                    {
						if (form.DialogResult == DialogResult.OK)
						{
							Family family = null;
							RoofComponents component = form.CurrentComponent;
							currentFamilyPar = component;
							dicFormPar = form.dicFormVal;
							transactionGroup.Start();                            
							// The lookup key is the category and name joined directly, for example
							// category "A" and name "B" give "AB".
							FamilySymbol symbol = RoofUtility.GetFamilySymbol(doc, component.Category + component.Name, out family);
							if (symbol == null || family == null)
							{
								HYMessageBox.Show("所选构件族类型创建失败,体系中不完整,无法使用!");
								if (transactionGroup.HasStarted())
								{
									transactionGroup.RollBack();
								}
								return Result.Cancelled;
							}
							famDoc = doc.EditFamily(family);

							if (form.layoutType == LayoutType.AlongWall)
							{
								CreateFamilyInstance(symbol, component);
							}
							else if (form.layoutType == LayoutType.Free)
							{
								FreeCreateRoofComponents(component);
							}
							transactionGroup.Commit();
							// Passing false discards any edits made to the opened family copy.
							famDoc.Close(false);
							isShow = true;
						}
						else
						{
							isShow = false;
						}
                    }
                    catch (Exception e)
                    {
						if (transactionGroup.HasStarted())
						{
							transactionGroup.RollBack();
						}
						return Result.Failed;
					}

				}
				return Result.Succeeded;
            }
            catch (Exception ex)
            {
                return Result.Failed;
            }
        }


		/// <summary>
		/// Only the categories tested here lead anywhere; any other category places nothing.
		/// </summary>
		private void CreateFamilyInstance(FamilySymbol fSymbol, RoofComponents currentPar)
		{
			
			// These five categories are built as Revit gutters along the roof edge that lies next
			// to each picked wall.
			if (currentPar.Category == "屋顶_铜制水落管组-方" || currentPar.Category == "屋顶_铜制水落管组-圆" || currentPar.Category == "铜皮包檐板-圆" || currentPar.Category == "铜皮包檐板-方" || currentPar.Category == "（已弃用）Helipad_bottom")
			{
				BulkCreateRoofStorm(fSymbol, currentPar);
				return;
			}
			if (currentPar.Category == "屋顶_马头天沟")
			{
				CreateHorseheadRoofStorm(fSymbol);
				return;
			}
			if (currentPar.Category == "屋顶_外侧天沟")
			{
				CreateOuterRidgeway(fSymbol, currentPar);
				return;
			}
		}
		//屋顶外侧天沟创建
		private void CreateOuterRidgeway(FamilySymbol fSymbol, RoofComponents currentPar)
		{
			// Walls must be parallel, under the same roof, equal in top height, overlapping in
			// plan and at most 500 mm apart. The instance is hosted on the roof's top face, or on
			// the first wall's top face if that fails.
			Transaction transaction = new Transaction(doc, "CreateRoofComponent");
			try
			{
				Reference reference = uidoc.Selection.PickObject(ObjectType.Element, new WallFilter(doc, null), "请选择一道墙体！");
				// Pressing Esc in PickObject raises an exception, which the outer catch handles
				// before any transaction has started.
				if (reference == null)
				{
					return;
				}

				Wall wall_first = doc.GetElement(reference) as Wall;
				
				Line wallFirstLine = (wall_first.Location as LocationCurve).Curve as Line;
				Reference reference_2 = uidoc.Selection.PickObject(ObjectType.Element, new WallFilter(doc, wallFirstLine), "请选择一道墙体！");
				if (reference_2 == null) return;

				Wall wall_second = doc.GetElement(reference_2) as Wall;

				Line wallSecondLine = (wall_second.Location as LocationCurve).Curve as Line;
				// Each roof is found by bounding-box overlap with its wall, and both walls must
				// resolve to the same roof element.
				Element roof1 = GetRoof(wall_first);
				Element roof2 = GetRoof(wall_second);

				if (roof1 == null || roof2 == null)
				{
					HYMessageBox.Show("所选墙体上存在内容,请选择正确墙体！");
					return;
				}
				if (!roof1.Id.Equals(roof2.Id))
				{
					HYMessageBox.Show("所选墙体必须属于同一屋顶，请重新选择");
					return;
				}
				PlanarFace planarFace1 = GetTopFace(wall_first);
				PlanarFace planarFace2 = GetTopFace(wall_second);
				// Compares the heights of the two walls' upward faces through their origins, which
				// fits level top faces.
				bool isEqualZ1 = Geometry.IsEqual(planarFace1.Origin.Z, planarFace2.Origin.Z);
				if (!isEqualZ1)
				{
					HYMessageBox.Show("Error:" + "选择墙体顶点不相同，请重新选择");
					return;
				}



				// Starts only after all selection checks, so the earlier returns have nothing to
				// roll back.
				transaction.Start();

				// Each wall's endpoints are dropped onto the other wall's line, and any foot
				// landing on a segment counts as overlap. Example: first wall (0,0)-(10,0), second
				// wall (8,1)-(15,1); the foot of (8,1) is (8,0), which lies on the first segment.
				XYZ end1_first = Geometry.CalculateFootPoint(wallFirstLine, wallSecondLine.GetEndPoint(0));
				HYLine wallFirstLine2D1 = new HYLine(wallFirstLine);
				bool isOn_1 = wallFirstLine2D1.IsPointOnLine(end1_first);
				
				XYZ end2_first = Geometry.CalculateFootPoint(wallFirstLine, wallSecondLine.GetEndPoint(1));
				HYLine wallFirstLine2D2 = new HYLine(wallFirstLine);
				bool isOn_2 = wallFirstLine2D1.IsPointOnLine(end2_first);
				
				XYZ end1_second = Geometry.CalculateFootPoint(wallSecondLine, wallFirstLine.GetEndPoint(0));
				HYLine wallSecondLine2D1 = new HYLine(wallSecondLine);
				bool isOn_3 = wallSecondLine2D1.IsPointOnLine(end1_second);
				
				XYZ end2_second = Geometry.CalculateFootPoint(wallSecondLine, wallFirstLine.GetEndPoint(1));
				HYLine wallSecondLine2D2 = new HYLine(wallSecondLine);
				bool isOn_4 = wallSecondLine2D2.IsPointOnLine(end2_second);
				
				if (!isOn_1 && !isOn_2 && !isOn_3 && !isOn_4)
				{
					HYMessageBox.Show("两道墙体必须重叠");
					if (transaction.HasStarted())
					{
						transaction.RollBack();
					}
					return;
				}
				// Same or opposite direction both count as parallel; any other pair falls through
				// to the rollback in the else branch.
				if (Geometry.IsEqual(wallFirstLine.Direction, wallSecondLine.Direction) || Geometry.IsEqual(wallFirstLine.Direction.Negate(), wallSecondLine.Direction))//两墙平行
				{
					// From each wall's top face, takes the edge parallel to that wall and closest
					// to the other wall.
					Line createLine_1 = DetectCreateLine(wallFirstLine, wallSecondLine, planarFace1);
					Line createLine_2 = DetectCreateLine(wallSecondLine, wallFirstLine, planarFace2);


					Line createLine = null;
					// When the name contains the tested marker, the first wall's edge is used;
					// otherwise the shorter of the two edges is used.
					if (currentPar.Name.Contains("左侧"))
					{
						createLine = createLine_1;
					}
					else
					{
						if (createLine_1.Length > createLine_2.Length)
						{
							createLine = createLine_2;
						}
						else
						{
							createLine = createLine_1;
						}
					}
					XYZ offsetDirection;
					// Distance from the second wall's start point to its foot on the first wall's
					// line. Walls 300 mm apart give about 0.984 ft, which passes the 500 mm check.
					double dis = formatLength(createLine_1, createLine_2, out offsetDirection); //计算偏移量
					if (AssistFunc.feetToMM(dis) > 500) //当偏移量大于50cm时提示
					{
						HYMessageBox.Show("两道墙体距离大于50cm,取消创建天沟!");
						if (transaction.HasStarted())
						{
							transaction.RollBack();
						}
						return;
					}

					// IsAlmostEqualTo matches only the same direction, so a line opposite or
					// perpendicular to the view's right direction gets reversed.
					XYZ rightXYZ = doc.ActiveView.RightDirection;
					if (!createLine.Direction.IsAlmostEqualTo(rightXYZ))
					{
						createLine = createLine.CreateReversed() as Line; //调整方向
					}
					PlanarFace roofFace = GetTopFace(roof1);
					Parameter par = null;
					FamilyInstance fam1 = null;
					// When hosting on the roof face throws, the wall-face fallback also copies the
					// roof's width value into the gutter width parameter.
					try
					{
						fam1 = doc.Create.NewFamilyInstance(roofFace.Reference, createLine, fSymbol);
					}
					catch (Exception e)
					{
						fam1 = doc.Create.NewFamilyInstance(planarFace1.Reference, createLine, fSymbol);
						double width = 0;
						par = roof1.GetParameter("宽度");
						if (par != null)
						{
							width = par.AsDouble();
						}
						par = fam1.GetParameter("天沟宽度");
						if (par != null && !par.IsReadOnly)
						{
							par.Set(width);
						}
					}

					// Offset and thickness are set on the instance whichever host was used.
					par = fam1.GetParameter("偏移量");
					if (par != null && !par.IsReadOnly)
					{
						par.Set(dis);
					}

					double height = 0;
					par = roof1.GetParameter("厚度");
					if (par != null)
					{
						height = par.AsDouble();
					}
					par = fam1.GetParameter("天沟厚度");
					if (par != null && !par.IsReadOnly)
					{
						par.Set(height);
					}
					transaction.Commit();
				}
				else
				{
					transaction.RollBack();
				}
			}
			catch (Exception)
			{
				if (transaction.HasStarted())
				{
					transaction.RollBack();
				}
			}

		}

		//天沟创建
		private static Line DetectCreateLine(Line wallLine, Line otherLine, PlanarFace face)
		{
			// Scans the face's edges that are parallel to wallLine and scores each by the distance
			// from the edge to the foot of its start point on otherLine. The smallest score wins,
			// ties go to the longer edge, and null comes back when no edge is parallel.
			Line createLine = null;
			double minDis = double.MaxValue;
			// The first candidate always replaces this, because any distance is below MaxValue.
			double maxLength = double.MaxValue;
			foreach (var item in face.EdgeLoops)
			{
				foreach (Edge edge in item as EdgeArray)
				{
					Line edgeLine = edge.AsCurve() as Line;
					if (Geometry.IsParallel(wallLine.Direction, edgeLine.Direction))
					{
						XYZ footPoint = Geometry.CalculateFootPoint(otherLine, edgeLine.GetEndPoint(0));
						double dis = edgeLine.Distance(footPoint);
						if (dis < minDis)
						{
							minDis = dis;
							maxLength = edgeLine.Length;
							createLine = edgeLine;
						}
						else if (Geometry.IsEqual(dis, minDis) && edgeLine.Length > maxLength)
						{
							minDis = dis;
							maxLength = edgeLine.Length;
							createLine = edgeLine;
						}
					}
				}
			}
			return createLine;
		}

		/// <summary>
		/// Returns the first planar face found, in solid and face order, whose normal points upward
		/// at all. A sloped face therefore qualifies, and null means no upward planar face.
		/// </summary>
		private PlanarFace GetTopFace(Element element)
		{
			foreach (Solid solid in GetSolidsFromElement(uiapp, element))
			{
				foreach (PlanarFace face in solid.Faces.OfType<PlanarFace>())
				{
					if (face.FaceNormal.Normalize().Z > 0)
					{
						return face;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Family instances use their original geometry moved by the instance transform; other
		/// elements use get_Geometry. Only top-level Solid objects of at least 0.001 cubic feet are
		/// kept, and nested geometry instances are not opened. ComputeReferences is set so the
		/// returned faces carry the references used for hosting.
		/// </summary>
		private List<Solid> GetSolidsFromElement(UIApplication ui, Element e)
		{
			Options options = ui.Application.Create.NewGeometryOptions();
			options.DetailLevel = ViewDetailLevel.Fine;
			options.ComputeReferences = true;
			GeometryElement geometryElement = null;
			if (e.GetType() == typeof(FamilyInstance))
			{
				FamilyInstance familyInstance = e as FamilyInstance;
				geometryElement = familyInstance.GetOriginalGeometry(options);
				geometryElement = geometryElement.GetTransformed(familyInstance.GetTransform());
			}
			else
			{
				geometryElement = e.get_Geometry(options);
			}
			List<Solid> list = new List<Solid>();
			if (null == geometryElement)
			{
				return list;
			}
			IEnumerator<GeometryObject> enumerator = geometryElement.GetEnumerator();
			while (enumerator.MoveNext())
			{
				GeometryObject geometryObject = enumerator.Current;
				if (geometryObject.GetType() == typeof(Solid))
				{
					Solid solid = geometryObject as Solid;
					if (null != solid && !Geometry.LessThan(solid.Volume, 0.001))
					{
						list.Add(solid);
					}
				}
			}
			return list;
		}

		//马头天沟
		private void CreateHorseheadRoofStorm(FamilySymbol fSymbol)
		{
			// For each picked wall face, finds the generic models whose boxes meet the wall's box.
			// Each model's width is projected onto the face's upper edge, and a line-based
			// instance hosted on that face is placed there.
			Transaction transaction = new Transaction(doc, "CreateRoofComponent");
			try
			{
				// Starts before picking, so a cancelled pick lands in the catch and rolls back.
				transaction.Start();
				IList<Reference> refers = uidoc.Selection.PickObjects(ObjectType.Face, new WallFaceFilter(doc), "请框选墙体！");
				if (refers == null || refers.Count == 0)
				{
					if (transaction.HasStarted())
					{
						transaction.RollBack();
					}
					return;
				}
				foreach (Reference refer in refers)
				{
					Wall wall = doc.GetElement(refer) as Wall;
					List<Element> elements = GetSymbolToRegion(refer);
					// A face with no nearby generic model aborts the whole batch, undoing
					// instances already placed for earlier faces.
					if (elements.Count == 0)
					{
						HYMessageBox.Show("所选面上存在内容，请选择正确面 ");
						if (transaction.HasStarted())
						{
							transaction.RollBack();
						}
						return;
					}
					foreach (FamilyInstance instance in elements)
					{
						Face face = wall.GetGeometryObjectFromReference(refer) as Face;
						BoundingBoxUV box = face.GetBoundingBox();
						UV min = box.Min;
						UV max = box.Max;
						double uLength = max.U - min.U;
						double vLength = max.V - min.V;
						// Two points at 20% and 80% of the U range along the top V edge, for
						// example U from 0 to 10 gives 2 and 8. The line is then unbound so that
						// projections are not clipped.
						UV uv1 = min + new UV(uLength * 0.2, vLength);
						UV uv2 = min + new UV(uLength * 0.8, vLength);
						XYZ pt1 = face.Evaluate(uv1);
						XYZ pt2 = face.Evaluate(uv2);
						Line line = Line.CreateBound(pt1, pt2);
						line.MakeUnbound();
						XYZ location = (instance.Location as LocationPoint).Point;
						double width = 0;
						// The width parameter read depends on the family name.
						if (instance.Symbol.FamilyName == "StandardComponent")
						{
							width = instance.Symbol.GetParameter("Width").AsDouble();
						}
						else if (instance.Symbol.Family.Name.Contains("Keyword"))
						{
							width = instance.Symbol.GetParameter("RoughWidth").AsDouble();
						}
						else
						{
							width = instance.Symbol.GetParameter("Width").AsDouble();
						}
						// Endpoints lie half the width to each side along the hand direction; a 3
						// ft width gives points 1.5 ft either side of the location.
						XYZ ptStart = location + instance.HandOrientation.Normalize() * width / 2.0;
						XYZ ptEnd = location - instance.HandOrientation.Normalize() * width / 2.0;
						ptStart = line.Project(ptStart).XYZPoint;
						ptEnd = line.Project(ptEnd).XYZPoint;
						// Spans shorter than 0.8 mm after projection are skipped, as when the hand
						// direction is perpendicular to the face.
						if (!Geometry.LessThan(ptStart.DistanceTo(ptEnd), AssistFunc.mmToFeet(0.8)))
						{
							// Both endpoints are dropped or raised to the instance's own
							// elevation.
							pt1 = new XYZ(ptStart.X, ptStart.Y, location.Z);
							pt2 = new XYZ(ptEnd.X, ptEnd.Y, location.Z);
							// Keeps start to end when hand direction crossed with the face normal
							// points to +Z; otherwise the line is reversed so each instance faces
							// the same way.
							if (instance.HandOrientation.CrossProduct((face as PlanarFace).FaceNormal).Normalize().IsAlmostEqualTo(XYZ.BasisZ))
							{
								line = Line.CreateBound(pt1, pt2);
							}
							else
							{
								line = Line.CreateBound(pt2, pt1);
							}
							doc.Create.NewFamilyInstance(refer, line, fSymbol);
						}
					}
				}
				transaction.Commit();
			}
			catch (Exception)
			{
				if (transaction.HasStarted())
				{
					transaction.RollBack();
				}
			}
		}

		//马头天沟
		private List<Element> GetSymbolToRegion(Reference reference)
		{
			// Collects every generic model whose box meets the model-space box of the element that
			// owns the reference.
			List<Element> elements = new List<Element>();
			BoundingBoxXYZ box = doc.GetElement(reference).get_BoundingBox(null);
			BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(new Outline(box.Min, box.Max));
			IList<Element> genericModels = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_GenericModel).WherePasses(filter).ToElements();
			foreach (var element in genericModels)
			{
				elements.Add(element);
            }
			return elements;
		}

		//族类型直接创建
		private void BulkCreateRoofStorm(FamilySymbol fSymbol, RoofComponents currentPar)
		{
			// Each wall has its own transactions, so walls handled before an early return keep
			// their gutters.
			IList<Reference> refers = uidoc.Selection.PickObjects(ObjectType.Element, new WallFaceFilter(doc), "请框选墙体！");
			if (refers == null || refers.Count == 0)
			{
				return;
			}

			foreach (Reference refer in refers)
			{
				Element wall = doc.GetElement(refer);

				Element roof = GetRoof(wall);
				if (roof == null)
				{
					HYMessageBox.Show("所选墙体上存在内容,请选择正确墙体！");
					return;
				}
				PlanarFace sideFace = GetSideFaces(wall, roof);
				if (sideFace == null)
				{
					return;
				}

				Curve roofFaceCur = null;
				var roofReference = GetReferenceZ(refer, sideFace, ref roofFaceCur);
				if (roofReference == null)
				{
					return;
				}

				var gutterTypes = GetGutterTypes(doc);
				if (gutterTypes == null || gutterTypes.Count == 0)
				{
					HYMessageBox.Show("当前族中找不到Gutter类型,创建包檐板失败");
					return;
				}
				Gutter gutter = null;
				GutterType gutterType = null;
				Transaction t = new Transaction(doc, "创建天沟");
				try
				{
					t.Start();
					// The first gutter type found serves as a placeholder; committing makes the
					// gutter exist before its type is changed below.
					gutter = doc.Create.NewGutter(gutterTypes[0], roofReference);
					gutterType = gutter.GutterType;
					t.Commit();
				}
				catch (Exception e)
				{
					if (t.HasStarted())
					{
						t.RollBack();
					}
					return;
				}

				// An angle is measured only for the category tested here: the angle between the
				// nearest roof top face's normal and the Z axis.
				double angle = 0;
				if (currentPar.Category == "（已弃用）Helipad_bottom")
				{
					PlanarFace topFace = GetRoofTopFace(wall, roof);
					if (topFace == null)
					{
						return;
					}
					angle = Geometry.formatAngle(topFace.FaceNormal.AngleTo(XYZ.BasisZ));
				}

				double width = 0;
				Parameter par = roof.GetParameter("宽度");
				if (par != null)
				{
					width = par.AsDouble();
				}

				string parPath = GetCurrParPath();
				if (currentPar.Category == "（已弃用）Helipad_bottom")
				{
					// Appends the width converted to millimetres and the angle times 1000 rounded
					// to two places, for example "#600#523.6".
					parPath = parPath + "#" + AssistFunc.feetToMM(width).ToString() + "#" + Math.Round(angle * 1000, 2).ToString();
				}

				else if (currentPar.Category == "屋顶_铜制水落管组-方" || currentPar.Category == "屋顶_铜制水落管组-圆" || currentPar.Category == "铜皮包檐板-方")
				{
					parPath = parPath + "#" + AssistFunc.feetToMM(width).ToString();
				}
				// The full string is the gutter type name that is matched or created below, and
				// the same string is passed to the symbol lookup.
				string directory = currentPar.Category + currentPar.Name;
				string filePath = directory + parPath;
				FamilySymbol newSymbol = null;
				RoofUtility.GetNewFamilySymbol(doc, directory, filePath, currentPar, dicFormPar, width, angle, out newSymbol);
				GutterType newCurrentType = null;

				Transaction t1 = new Transaction(doc, "Change GutterType");
				try
				{
					t1.Start();
					// An existing type with the exact name is reused; otherwise the gutter's
					// current type is duplicated under that name.
					foreach (var type in gutterTypes)
					{
						if (type.Name == filePath)
						{
							newCurrentType = type;
							gutter.GutterType = newCurrentType;
						}
					}
					if (newCurrentType == null)
					{
						GutterType newType = gutterType.Duplicate(filePath) as GutterType;
						gutter.GutterType = newType;
						newCurrentType = newType;
					}
					// When no symbol comes back, the type keeps the profile it already had.
					if (newSymbol != null)
					{
						if (!newSymbol.IsActive)
						{
							newSymbol.Activate();
						}
						ChangePGutterTypePar(newCurrentType, newSymbol);
					}
					t1.Commit();
				}
				catch (Exception)
				{
					if (t1.HasStarted())
					{
						t1.RollBack();
					}
				}
			}
		}
		
		//族类型直接创建
		private PlanarFace GetSideFaces(Element wall, Element roof)
		{
			// Takes the wall's interior side face and picks, among roof faces whose normals are
			// parallel to it in either sense, the one nearest along that normal. Example: wall
			// origin (0,0,0) with normal X and roof face origin (0.5,3,2) give distance 0.5.
			PlanarFace face = null;
			var refs = HostObjectUtils.GetSideFaces(wall as HostObject, ShellLayerType.Interior);
			if (refs.Count == 0)
			{
				return face;
			}
			PlanarFace wallFace = wall.GetGeometryObjectFromReference(refs[0]) as PlanarFace;
			double dis = double.MaxValue;
			foreach (var item in RoofUtility.GetElementFaces(doc, roof, doc.ActiveView))
			{
				PlanarFace roofFace = item as PlanarFace;
				if (wallFace != null && roofFace != null && roofFace.FaceNormal.IsParallelTo(wallFace.FaceNormal))
				{
					XYZ origin = wallFace.Origin;
					XYZ projection = ProjectToPlane(roofFace.Origin, roofFace.FaceNormal, origin);
					double dis_1 = origin.DistanceTo(projection);
					if (face == null || dis_1 < dis)
					{
						dis = dis_1;
						face = roofFace;
					}
				}
			}
			return face;
		}

		//族类型直接创建
		private PlanarFace GetRoofTopFace(Element wall, Element roof)
		{
			// Chooses the roof top face whose wall-parallel edges lie nearest the wall's location
			// line. It returns null when the wall is not straight or when any top face is not
			// planar.
			var refs = HostObjectUtils.GetTopFaces(roof as HostObject);
			if (refs == null || refs.Count == 0)
			{
				return null;
			}
			Line line = (wall.Location as LocationCurve).Curve as Line;
			if (line == null)
			{
				return null;
			}
			double dis = double.MaxValue;
			PlanarFace face = null;
			foreach (var reference in refs)
			{
				PlanarFace planarFace = roof.GetGeometryObjectFromReference(reference) as PlanarFace;
				if (planarFace == null)
				{
					return null;
				}
				double dis_1 = FindTopLineDis(line, planarFace);
				if (face == null || dis_1 < dis)
				{
					face = planarFace;
					dis = dis_1;
				}
			}
			return face;
		}
		//族类型直接创建
		private static double FindTopLineDis(Line line, PlanarFace face)
		{
			// Only edges parallel to the wall line are measured, after they are flattened to the
			// wall start's height. They must overlap the wall line by more than touching, and the
			// smallest edge-start-to-foot distance is kept; MaxValue means no match.
			XYZ pt_1 = line.GetEndPoint(0);
			XYZ pt_2 = line.GetEndPoint(1);
			double dis = double.MaxValue;
			foreach (var loop in face.EdgeLoops)
			{
				foreach (Edge edge in loop as EdgeArray)
				{
					Line line2 = edge.AsCurve() as Line;
					if (line2 == null)
					{
						continue;
					}
					if (!line2.Direction.IsParallelTo(line.Direction))
					{
						continue;
					}
					XYZ pt1 = line2.GetEndPoint(0);
					XYZ pt2 = line2.GetEndPoint(1);
					pt1 = new XYZ(pt1.X, pt1.Y, pt_1.Z);
					pt2 = new XYZ(pt2.X, pt2.Y, pt_1.Z);
					XYZ footPoint = Geometry.CalculateFootPoint(pt_1, pt_2, pt1);
					XYZ footPoint1 = Geometry.CalculateFootPoint(pt_1, pt_2, pt2);
					XYZ overlapStart = null;
					XYZ overlapEnd = null;
					Geometry.OverlapType overlapType = Geometry.IsOverlapOfTwoLine(pt_1, pt_2, footPoint, footPoint1, ref overlapStart, ref overlapEnd, true, 1E-09, 1E-09);
					if (overlapType == Geometry.OverlapType.NoOverlap || overlapType == Geometry.OverlapType.Connect)
					{
						continue;
					}
					double dis1 = pt1.DistanceTo(footPoint);
					if (dis > dis1)
					{
						dis = dis1;
					}
				}
			}
			return dis;
		}

		/// <summary>
		/// Returns the closest point on the unbound line through origin along normal, so its
		/// distance from origin is the offset measured along the normal.
		/// </summary>
		private XYZ ProjectToPlane(XYZ point, XYZ normal, XYZ origin)
		{
			return Line.CreateUnbound(origin, normal).Project(point).XYZPoint;
		}

		//族类型直接创建
		private void ChangePGutterTypePar(GutterType type, FamilySymbol fSymbol)
		{
			// Sets the profile symbol of the gutter type, which changes every gutter using that
			// type.
			Parameter par = type.get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM);
			if (par != null && !par.IsReadOnly)
			{
				par.Set(fSymbol.Id);
			}
		}

		//族类型直接创建
		private Reference GetReferenceZ(Reference reference_0, PlanarFace face, ref Curve curve)
		{
			// Looks only at horizontal edges and lifts the picked point to each edge's height. An
			// edge replaces the current choice when it is closer to the picked point or lies
			// higher; null comes back when no edge is horizontal.
			Curve curve_Target = null;
			XYZ pt = reference_0.GlobalPoint;
			double dis = double.MaxValue;
			double maxZ = double.MinValue;
			Reference firstRef = null;
			foreach (var loop in face.EdgeLoops)
			{
				foreach (Edge edge in loop as EdgeArray)
				{
					Curve curve2 = edge.AsCurve();
					XYZ pt_0 = curve2.GetEndPoint(0);
					XYZ pt_1 = curve2.GetEndPoint(1);
					if (Geometry.IsEqual(pt_0.Z, pt_1.Z))
					{
						// Unbinding measures distance to the edge's infinite line, and the unbound
						// curve is what is passed back through curve.
						curve2.MakeUnbound();
						double dis_2 = curve2.Distance(new XYZ(pt.X, pt.Y, pt_0.Z));
						if (Geometry.LessThan(dis_2, dis) || pt_0.Z > maxZ)
						{
							dis = dis_2;
							maxZ = pt_0.Z;
							firstRef = edge.Reference;
							curve_Target = curve2;
						}
					}
				}
			}
			curve = curve_Target;
			return firstRef;
		}

		/// <summary>
		/// Returns the first roof in collector order whose box meets the element's box, or null if
		/// none does.
		/// </summary>
		private Element GetRoof(Element element)
		{
			BoundingBoxXYZ box = element.get_BoundingBox(null);
			BoundingBoxIntersectsFilter outlineFilter = new BoundingBoxIntersectsFilter(new Outline(box.Min, box.Max));
			IList<Element> roofs = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Roofs).WherePasses(outlineFilter).ToElements();
			foreach (var roof in roofs)
			{
				return roof;
			}
			return null;
		}

		//自由放置
		private void FreeCreateRoofComponents(RoofComponents currentFamilyPar)
		{
			// Picks a roof and builds the type name from the form values. The symbol is fetched
			// with zero width and angle, then placed at the picked point, hosted on that roof at
			// the current view level. Only the placement runs inside the transaction.
			Transaction transaction = new Transaction(doc, "CreateRoofComponent");
			var pickRef = uidoc.Selection.PickObject(ObjectType.Element, new RoofsFilter(doc), "请选择屋顶！");
			if (pickRef == null)
			{
				return;
			}

			XYZ pickPoint = pickRef.GlobalPoint;
			string parPath = GetCurrParPath();

			string directory = currentFamilyPar.Category + currentFamilyPar.Name;

			string familyName = directory + parPath;
			FamilySymbol fSymbol = null;
			RoofUtility.GetNewFamilySymbol(doc, directory, familyName, currentFamilyPar, dicFormPar, 0, 0, out fSymbol);
			if (fSymbol != null)
			{

				Level level = AssistFunc.GetCurrentViewLevel(doc);
				try
				{
					transaction.Start();

					if (!fSymbol.IsActive)
					{
						fSymbol.Activate();
					}
					Element element = doc.GetElement(pickRef);
					// Regenerates after activation so the symbol is current before the instance is
					// created.
					doc.Regenerate();
					FamilyInstance instance = doc.Create.NewFamilyInstance(pickPoint, fSymbol, element, level, StructuralType.NonStructural);
					SetFamilyPar(currentFamilyPar, instance);
					transaction.Commit();
				}
				catch (Exception)
				{
					if (transaction.HasStarted())
					{
						transaction.RollBack();
					}
				}
			}
		}
		//自由放置
		private void SetFamilyPar(RoofComponents currentFamilyPar, FamilyInstance instance)
		{
			// Sets "scoper" from the number of form values: for the first category marker, 0
			// entries give 0 and 2 give 1; for the second, 2 give 0 and 4 give 1. Any other count
			// leaves the parameter unchanged.
			if (currentFamilyPar.Category.Contains("落水口"))
			{
				Parameter par = instance.GetParameter("scoper");
				if (dicFormPar.Count == 0)
				{
					if (par != null && !par.IsReadOnly)
					{
						par.Set(0);
					}
				}
				else if (dicFormPar.Count == 2)
				{
					if (par != null && !par.IsReadOnly)
					{
						par.Set(1);
					}
				}
			}
			else if (currentFamilyPar.Category.Contains("墙垛"))
			{
				Parameter par2 = instance.GetParameter("scoper");
				if (dicFormPar.Count == 2)
				{
					if (par2 != null && !par2.IsReadOnly)
					{
						par2.Set(0);
					}
				}
				else if (dicFormPar.Count == 4)
				{
					if (par2 != null && !par2.IsReadOnly)
					{
						par2.Set(1);
					}
				}
			}
		}
		//族类型直接创建
		private string GetCurrParPath()
		{
			// Joins values in the dictionary's enumeration order, for example values "100" and
			// "50" give "#100#50"; an empty dictionary gives an empty string.
			string parPath = string.Empty;
			foreach (var item in dicFormPar)
			{
				string val = item.Value;
				parPath = parPath + "#" + val;
			}
			return parPath;
		}

		//族类型直接创建
		private List<GutterType> GetGutterTypes(Document document)
		{
			// Every gutter type in the document, in collector order; the list is empty when there
			// are none.
			List<GutterType> gutterTypes = new List<GutterType>();
			IList<Element> elements = new FilteredElementCollector(document).OfClass(typeof(GutterType)).ToElements();
			foreach (var item in elements)
			{
				GutterType gutterType = item as GutterType;
				gutterTypes.Add(gutterType);
			}
			return gutterTypes;
		}




		//天沟创建
		private double formatLength(Line wallLocation1, Line wallLocation2, out XYZ outXYZ)
        {
			// Distance from the second line's start point to its foot on the first line, with
			// outXYZ pointing from that start toward the foot. Example: first line along X at y=0
			// and start (3,1,0) give foot (3,0,0), distance 1 and direction (0,-1,0).
			XYZ xyz = Geometry.CalculateFootPoint(wallLocation1, wallLocation2.GetEndPoint(0));
			outXYZ = (xyz - wallLocation2.GetEndPoint(0)).Normalize();
			return xyz.DistanceTo(wallLocation2.GetEndPoint(0));
		}

	}
}
