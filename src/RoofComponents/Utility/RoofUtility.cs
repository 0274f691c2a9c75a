/*
 * Builds, loads and looks up roof component families in a Revit document, and collects the faces
 * of an element's geometry. GetNewFamilySymbol resolves a target family in one of three ways: from
 * the document, from a target .rfa on disk, or by opening a template .rfa, writing dimension
 * values into it through SetRoofTypeParameter, saving it under the target name and loading that
 * copy. Every family file path is the product family folder, then a per-Revit-version folder, then
 * BIMRoofs, then the family name plus .rfa. FindFamilySymbol matches families by exact name.
 * LoadFamily, GetFamilySymbol and SetRoofTypeParameter each open their own transaction on the
 * document they change, so they expect no transaction to be open on it already.
 */
using Assist;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.Revit;
using HYRGeometry;
using RoofComponents.Properties;
using System;
using System.Collections.Generic;
using System.IO;

namespace RoofComponents
{
	public static class RoofUtility
	{
		/// <summary>
		/// Returns every face of each top-level solid in the element's geometry. A geometry
		/// instance adds only the faces of its largest solid, taken through GetInstanceFaces.
		/// Setting ComputeReferences gives each face a reference that can be used later for
		/// dimensions or hosting.
		/// </summary>
		public static FaceArray GetElementFaces(Document doc, Element e, View view)
		{
			FaceArray faceArray = new FaceArray();
			Options options = new Options();
			options.ComputeReferences = true;
			options.View = view;
			GeometryElement geometryElement = e.get_Geometry(options);
			List<GeometryObject> list = new List<GeometryObject>();
			using (IEnumerator<GeometryObject> enumerator = geometryElement.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					list.Add(enumerator.Current);
				}
			}
			// Top-level objects other than solids and instances, such as curves, are ignored.
			for (int num = 0; num < list.Count; num++)
			{
				GeometryObject geometryObject = list[num];
				if (geometryObject is GeometryInstance)
				{
					GetInstanceFaces(geometryObject, ref faceArray);
				}
				else if (geometryObject is Solid)
				{
					foreach (Face face in ((Solid)geometryObject).Faces)
					{
						faceArray.Append(face);
					}
				}
			}
			return faceArray;
		}

		/// <summary>
		/// Appends to f only the faces of the solid with the greatest volume in the instance
		/// geometry. Because the comparison is strictly greater than zero, solids with zero volume
		/// are never picked, and an instance that holds only such solids adds nothing. Nested
		/// instances inside the instance geometry are not searched.
		/// </summary>
		private static void GetInstanceFaces(object e, ref FaceArray f)
		{
			GeometryInstance geometryInstance = e as GeometryInstance;
			List<GeometryObject> list = new List<GeometryObject>();
			using (IEnumerator<GeometryObject> enumerator = geometryInstance.GetInstanceGeometry().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					list.Add(enumerator.Current);
				}
			}
			double maxVolume = 0.0;
			Solid solid = null;
			foreach (object obj in list)
			{
				if (obj is Solid)
				{
					Solid solid2 = obj as Solid;
					if (solid2.Volume > maxVolume)
					{
						maxVolume = solid2.Volume;
						solid = solid2;
					}
				}
			}
			if (solid != null)
			{
				foreach (Face face in solid.Faces)
				{
					f.Append(face);
				}
			}
		}

		/// <summary>
		/// Outputs the target family's symbol, or null. If the target family is already in the
		/// document, or its .rfa exists on disk, the method loads it by file and then looks up the
		/// symbol. Otherwise it needs both the template file on disk and a family with the template
		/// name already in the document. It then creates the target file from the template, with
		/// the roof's parameters applied, before loading it. A missing template file shows a
		/// message and yields null.
		/// </summary>
		public static void GetNewFamilySymbol(Document doc, string strFamilyName, string strTargetFamilyName, RoofComponents roof, Dictionary<int, string> dicControlVal, double dRoofThickness, double dSlope, out FamilySymbol familySymbol)
		{
			string templatePath = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), "BIMRoofs", strFamilyName + ".rfa");
			string targetPath = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), "BIMRoofs", strTargetFamilyName + ".rfa");
			FamilySymbol targetSymbol = FindFamilySymbol(doc, strTargetFamilyName, out var family);
			if (family == null || targetSymbol == null)
			{
				if (!File.Exists(targetPath))
				{
					if (!File.Exists(templatePath))
					{
						HYMessageBox.Show(Resources.ResourceManager.GetString("RFA_OfRoofsIsnOrChange", Resources.Culture));
						familySymbol = null;
						return;
					}
					// This overwrites family with the result of the lookup by the template's name,
					// so the branch below depends on the template family being loaded, not the
					// target.
					FindFamilySymbol(doc, strFamilyName, out family);
					if (family != null)
					{
						// The template is opened as a separate family document. The finally block
						// closes it without saving even when setting parameters or SaveAs throws,
						// and the exception still reaches the caller.
						Document document = doc.Application.OpenDocumentFile(templatePath);
						try
						{
							SetRoofTypeParameter(document, roof, dicControlVal, dRoofThickness, dSlope);
							SaveAsOptions options = new SaveAsOptions();
							// An existing target file is replaced. In this branch the file was
							// just checked to be absent, but another process could have written it
							// in the meantime.
							options.OverwriteExistingFile = true;
							document.SaveAs(targetPath, options);
						}
						finally
						{
							document.Close(false);
							document.Dispose();
						}
						// The Boolean result of LoadFamily is ignored here. Whether it succeeded
						// is judged only by whether HYRevitTools.GetFamilySymbol then finds the
						// symbol.
						LoadFamily(doc, strTargetFamilyName, out family);
						familySymbol = HYRevitTools.GetFamilySymbol(strTargetFamilyName, doc, "");
					}
					else
					{
						familySymbol = null;
					}
				}
				else
				{
					LoadFamily(doc, strTargetFamilyName, out family);
					familySymbol = HYRevitTools.GetFamilySymbol(strTargetFamilyName, doc, "");
				}
			}
			else
			{
				LoadFamily(doc, strTargetFamilyName, out family);
				familySymbol = HYRevitTools.GetFamilySymbol(strTargetFamilyName, doc, "");
			}
		}

		private static void SetRoofTypeParameter(Document doc, RoofComponents roof, Dictionary<int, string> dicControlVal, double dRoofThickness, double dSlope)
		{
			if (doc != null && doc.IsFamilyDocument)
			{
				FamilyManager familyManager = doc.FamilyManager;
				if (familyManager != null)
				{
					FamilyParameter familyParameter = null;
					Transaction transaction = new Transaction(doc, "Transaction");
					transaction.Start();
					SubTransaction subTransaction = new SubTransaction(doc);
					// The subtransaction runs inside the outer transaction and must be committed
					// before it, which is why the commits below come in that order.
					subTransaction.Start();
					try
					{
						switch (roof.Category)
						{
						case "中庭型材-檐口斜滑道":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										// Name checks run in order, so a name containing both
										// markers takes the first offset. For example, the value
										// "500" becomes 500 − 80 = 420 mm before conversion, or
										// 500 − 280 = 220 mm with the second marker.
										if (roof.Name.Contains("NAME_MARKER_A"))
										{
											familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value) - 80.0));
										}
										else if (roof.Name.Contains("NAME_MARKER_B"))
										{
											familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value) - 280.0));
										}
										else
										{
											familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
										}
									}
								}
							}
							familyParameter = familyManager.get_Parameter("屋面厚度");
							// dRoofThickness is written as given, without mmToFeet. A value within
							// Geometry.IsEqual's tolerance of zero leaves the family's own
							// thickness unchanged.
							if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
							{
								familyManager.Set(familyParameter, dRoofThickness);
							}
							break;
						case "中庭型材-矩形喉口":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(1))
								{
									familyParameter = familyManager.get_Parameter("中庭型材宽度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								else if (item.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("滑道高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								else if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							// In this category, thickness is applied only when the roof name
							// contains one of these three substrings.
							if (roof.Name.Contains("矩形口左转") || roof.Name.Contains("矩形口右转") || roof.Name.Contains("斜口转"))
							{
								familyParameter = familyManager.get_Parameter("屋面厚度");
								if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
								{
									familyManager.Set(familyParameter, dRoofThickness);
								}
							}
							break;
						case "主体型材-平村心檐口滑道":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							break;
						case "主体型材-斜村心檐口滑道":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材宽度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							break;
						case "主体型材-平村心檐口滑道-楔形":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(1))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								else if (item.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("边框模板高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								else if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材宽度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								else if (item.Key.Equals(4))
								{
									familyParameter = familyManager.get_Parameter("边框模板宽度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							break;
						case "转玻璃压顶型材":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								else if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("边框模板高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							break;
						case "中庭型材-倾斜墙顶面滑道":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								// This is inside the loop, so dSlope is written once for every
								// dictionary entry, and not at all when dicControlVal is empty.
								// dSlope is written unconverted, unlike the key 5 angle of the
								// next case.
								familyParameter = familyManager.get_Parameter("边框模板角度");
								if (familyParameter != null)
								{
									familyManager.Set(familyParameter, dSlope);
								}
							}
							familyParameter = familyManager.get_Parameter("屋面厚度");
							if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
							{
								familyManager.Set(familyParameter, dRoofThickness);
							}
							break;
						case "主体型材-欧式矩形口压顶":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(1))
								{
									familyParameter = familyManager.get_Parameter("中庭型材宽度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								if (item.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("滑道高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								if (item.Key.Equals(4))
								{
									familyParameter = familyManager.get_Parameter("PARAMETER_4");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								if (item.Key.Equals(5))
								{
									familyParameter = familyManager.get_Parameter("边框模板角度");
									if (familyParameter != null)
									{
										// Degrees to radians. For example, "30" becomes 30 / 180 ×
										// π ≈ 0.5236.
										familyManager.Set(familyParameter, Convert.ToDouble(item.Value) / 180.0 * Math.PI);
									}
								}
							}
							break;
						case "主体型材-斜滑道转矩形口压顶":
							// Here thickness depends only on the name containing this substring,
							// and it is set before the dictionary values.
							if (roof.Name.Contains("左口"))
							{
								familyParameter = familyManager.get_Parameter("屋面厚度");
								if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
								{
									familyManager.Set(familyParameter, dRoofThickness);
								}
							}
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							break;
						case "无横梁无胶合板坡屋面":
							foreach (KeyValuePair<int, string> item in dicControlVal)
							{
								if (item.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("龙骨宽度");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("龙骨间距");
									if (familyParameter != null)
									{
										familyManager.Set(familyParameter, AssistFunc.mmToFeet(Convert.ToDouble(item.Value)));
									}
								}
							}
							break;
						}
						subTransaction.Commit();
						transaction.Commit();
					}
					catch (Exception)
					{
						if (subTransaction.HasStarted())
						{
							subTransaction.RollBack();
						}
						if (transaction.HasStarted())
						{
							transaction.RollBack();
						}
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Finds the named family's symbol, loading the family from the family folder when it is
		/// absent, and activates the symbol so instances of it can be placed. Any exception is
		/// swallowed, and the method returns null with family set to null.
		/// </summary>
		public static FamilySymbol GetFamilySymbol(Document doc, string strFamilyName, out Family family)
		{
			Transaction transaction = new Transaction(doc, "Transaction");
			try
			{
				if (FindFamilySymbol(doc, strFamilyName, out family) == null && !LoadFamily(doc, strFamilyName, out family))
				{
					return null;
				}
				// The symbol is searched for again after a possible load, because LoadFamily gives
				// back only the Family and not a symbol.
				FamilySymbol familySymbol = FindFamilySymbol(doc, strFamilyName, out family);
				if (familySymbol == null)
				{
					family = null;
					return null;
				}
				// The transaction is started only here, so the lookups above change nothing in the
				// document.
				transaction.Start();
				if (!familySymbol.IsActive)
				{
					familySymbol.Activate();
				}
				transaction.Commit();
				return familySymbol;
			}
			catch (Exception)
			{
				if (transaction.HasStarted())
				{
					transaction.RollBack();
				}
				family = null;
				return null;
			}
		}

		/// <summary>
		/// Scans all family symbols in the document and returns the first one, in collector order,
		/// whose family name equals strFamilyName exactly, with case mattering. That symbol's
		/// family is returned through family. When nothing matches, both results are null.
		/// </summary>
		private static FamilySymbol FindFamilySymbol(Document doc, string strFamilyName, out Family family)
		{
			Family family2 = null;
			FamilySymbol familySymbol = null;
			FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc);
			filteredElementCollector.OfClass(typeof(FamilySymbol));
			foreach (Element item in filteredElementCollector.ToElements())
			{
				if (item is FamilySymbol familySymbol2 && familySymbol2.Family.Name != null && strFamilyName == familySymbol2.Family.Name)
				{
					familySymbol = familySymbol2;
					family2 = familySymbol2.Family;
					break;
				}
			}
			family = family2;
			return familySymbol;
		}

		/// <summary>
		/// Returns false, with family set to null, when the .rfa file is missing (after showing a
		/// message) or when loading throws. Otherwise it returns doc.LoadFamily's own result,
		/// committed in its own transaction.
		/// </summary>
		private static bool LoadFamily(Document doc, string strFamilyName, out Family family)
		{
			Transaction transaction = new Transaction(doc, "Transaction");
			try
			{
				string path = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), "BIMRoofs", strFamilyName + ".rfa");
				if (!File.Exists(path))
				{
					HYMessageBox.Show(Resources.ResourceManager.GetString("MissingComponents", Resources.Culture));
					family = null;
					return false;
				}
				transaction.Start();
				bool result = doc.LoadFamily(path, out family);
				transaction.Commit();
				return result;
			}
			catch (Exception)
			{
				if (transaction.HasStarted())
				{
					transaction.RollBack();
				}
				family = null;
				return false;
			}
		}
	}
}
