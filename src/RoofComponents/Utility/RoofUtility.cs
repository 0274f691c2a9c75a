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
using System.Runtime.CompilerServices;

namespace RoofComponents
{
	public static class RoofUtility
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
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

		[MethodImpl(MethodImplOptions.NoInlining)]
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
			double num = 0.0;
			Solid solid = null;
			foreach (object obj in list)
			{
				if (obj is Solid)
				{
					Solid solid2 = obj as Solid;
					if (solid2.Volume > num)
					{
						num = solid2.Volume;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetNewFamilySymbol(Document doc, string strFamilyName, string strTargetFamilyName, RoofComponents roof, Dictionary<int, string> dicControlVal, double dRoofThickness, double dSlope, out FamilySymbol familySymbol)
		{
			string text = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), "BIMRoofs", strFamilyName + ".rfa");
			string text2 = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), "BIMRoofs", strTargetFamilyName + ".rfa");
			FamilySymbol familySymbol2 = FindFamilySymbol(doc, strTargetFamilyName, out var family);
			if (family == null || familySymbol2 == null)
			{
				if (!File.Exists(text2))
				{
					if (!File.Exists(text))
					{
						HYMessageBox.Show(Resources.ResourceStore.GetString("RFA_OfRoofsIsnOrChange", Resources.Culture));
						familySymbol = null;
						return;
					}
					FindFamilySymbol(doc, strFamilyName, out family);
					if (family != null)
					{
						Document document = doc.Application.OpenDocumentFile(text);
						try
						{
							RoofUtility.SetRoofTypeParameter(document, roof, dicControlVal, dRoofThickness, dSlope);
							SaveAsOptions options = new SaveAsOptions();
							options.OverwriteExistingFile = true;
							document.SaveAs(text2, options);
						}
						finally
						{
							document.Close(false);
							document.Dispose();
						}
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetRoofTypeParameter(Document doc, RoofComponents s, Dictionary<int, string> dic, double dRoofThickness, double dSlope)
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
					subTransaction.Start();
					try
					{
						switch (s.Category)
						{
						case "中庭型材-檐口斜滑道":
							foreach (KeyValuePair<int, string> item in dic)
							{
								if (item.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										if (s.Name.Contains("NAME_MARKER_A"))
										{
											double value = AssistFunc.mmToFeet(Convert.ToDouble(item.Value) - 80.0);
											familyManager.Set(familyParameter, value);
										}
										else if (s.Name.Contains("NAME_MARKER_B"))
										{
											double value16 = AssistFunc.mmToFeet(Convert.ToDouble(item.Value) - 280.0);
											familyManager.Set(familyParameter, value16);
										}
										else
										{
											double value17 = AssistFunc.mmToFeet(Convert.ToDouble(item.Value));
											familyManager.Set(familyParameter, value17);
										}
									}
								}
							}
							familyParameter = familyManager.get_Parameter("屋面厚度");
							if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
							{
								familyManager.Set(familyParameter, dRoofThickness);
							}
							break;
						case "中庭型材-矩形喉口":
							foreach (KeyValuePair<int, string> item2 in dic)
							{
								if (item2.Key.Equals(1))
								{
									familyParameter = familyManager.get_Parameter("中庭型材宽度");
									if (familyParameter != null)
									{
										double value2 = AssistFunc.mmToFeet(Convert.ToDouble(item2.Value));
										familyManager.Set(familyParameter, value2);
									}
								}
								else if (item2.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("滑道高度");
									if (familyParameter != null)
									{
										double value3 = AssistFunc.mmToFeet(Convert.ToDouble(item2.Value));
										familyManager.Set(familyParameter, value3);
									}
								}
								else if (item2.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										double value4 = AssistFunc.mmToFeet(Convert.ToDouble(item2.Value));
										familyManager.Set(familyParameter, value4);
									}
								}
							}
							if (s.Name.Contains("矩形口左转") || s.Name.Contains("矩形口右转") || s.Name.Contains("斜口转"))
							{
								familyParameter = familyManager.get_Parameter("屋面厚度");
								if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
								{
									familyManager.Set(familyParameter, dRoofThickness);
								}
							}
							break;
						case "主体型材-平村心檐口滑道":
							foreach (KeyValuePair<int, string> item4 in dic)
							{
								if (item4.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										double value6 = AssistFunc.mmToFeet(Convert.ToDouble(item4.Value));
										familyManager.Set(familyParameter, value6);
									}
								}
							}
							break;
						case "主体型材-斜村心檐口滑道":
							foreach (KeyValuePair<int, string> item5 in dic)
							{
								if (item5.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材宽度");
									if (familyParameter != null)
									{
										double num3 = AssistFunc.mmToFeet(Convert.ToDouble(item5.Value));
										familyManager.Set(familyParameter, num3);
									}
								}
							}
							break;
						case "主体型材-平村心檐口滑道-楔形":
							foreach (KeyValuePair<int, string> item6 in dic)
							{
								if (item6.Key.Equals(1))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										double value7 = AssistFunc.mmToFeet(Convert.ToDouble(item6.Value));
										familyManager.Set(familyParameter, value7);
									}
								}
								else if (item6.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("边框模板高度");
									if (familyParameter != null)
									{
										double value8 = AssistFunc.mmToFeet(Convert.ToDouble(item6.Value));
										familyManager.Set(familyParameter, value8);
									}
								}
								else if (item6.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材宽度");
									if (familyParameter != null)
									{
										double value9 = AssistFunc.mmToFeet(Convert.ToDouble(item6.Value));
										familyManager.Set(familyParameter, value9);
									}
								}
								else if (item6.Key.Equals(4))
								{
									familyParameter = familyManager.get_Parameter("边框模板宽度");
									if (familyParameter != null)
									{
										double value10 = AssistFunc.mmToFeet(Convert.ToDouble(item6.Value));
										familyManager.Set(familyParameter, value10);
									}
								}
							}
							break;
						case "转玻璃压顶型材":
							foreach (KeyValuePair<int, string> item10 in dic)
							{
								if (item10.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										double value18 = AssistFunc.mmToFeet(Convert.ToDouble(item10.Value));
										familyManager.Set(familyParameter, value18);
									}
								}
								else if (item10.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("边框模板高度");
									if (familyParameter != null)
									{
										double value19 = AssistFunc.mmToFeet(Convert.ToDouble(item10.Value));
										familyManager.Set(familyParameter, value19);
									}
								}
							}
							break;
						case "中庭型材-倾斜墙顶面滑道":
							foreach (KeyValuePair<int, string> item3 in dic)
							{
								if (item3.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										double value5 = AssistFunc.mmToFeet(Convert.ToDouble(item3.Value));
										familyManager.Set(familyParameter, value5);
									}
								}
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
							foreach (KeyValuePair<int, string> item7 in dic)
							{
								if (item7.Key.Equals(1))
								{
									familyParameter = familyManager.get_Parameter("中庭型材宽度");
									if (familyParameter != null)
									{
										double value11 = AssistFunc.mmToFeet(Convert.ToDouble(item7.Value));
										familyManager.Set(familyParameter, value11);
									}
								}
								if (item7.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("滑道高度");
									if (familyParameter != null)
									{
										double value20 = AssistFunc.mmToFeet(Convert.ToDouble(item7.Value));
										familyManager.Set(familyParameter, value20);
									}
								}
								if (item7.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("中庭型材高度");
									if (familyParameter != null)
									{
										double value21 = AssistFunc.mmToFeet(Convert.ToDouble(item7.Value));
										familyManager.Set(familyParameter, value21);
									}
								}
								if (item7.Key.Equals(4))
								{
									familyParameter = familyManager.get_Parameter("PARAMETER_4");
									if (familyParameter != null)
									{
										double value22 = AssistFunc.mmToFeet(Convert.ToDouble(item7.Value));
										familyManager.Set(familyParameter, value22);
									}
								}
								if (item7.Key.Equals(5))
								{
									familyParameter = familyManager.get_Parameter("边框模板角度");
									if (familyParameter != null)
									{
										double value12 = Convert.ToDouble(item7.Value) / 180.0 * Math.PI;
										familyManager.Set(familyParameter, value12);
									}
								}
							}
							break;
						case "主体型材-斜滑道转矩形口压顶":
							if (s.Name.Contains("左口"))
							{
								familyParameter = familyManager.get_Parameter("屋面厚度");
								if (familyParameter != null && !Geometry.IsEqual(dRoofThickness, 0.0))
								{
									familyManager.Set(familyParameter, dRoofThickness);
								}
							}
							foreach (KeyValuePair<int, string> item8 in dic)
							{
								if (item8.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("链条型材高度");
									if (familyParameter != null)
									{
										double value13 = AssistFunc.mmToFeet(Convert.ToDouble(item8.Value));
										familyManager.Set(familyParameter, value13);
									}
								}
							}
							break;
						case "无横梁无胶合板坡屋面":
							foreach (KeyValuePair<int, string> item9 in dic)
							{
								if (item9.Key.Equals(2))
								{
									familyParameter = familyManager.get_Parameter("龙骨宽度");
									if (familyParameter != null)
									{
										double value14 = AssistFunc.mmToFeet(Convert.ToDouble(item9.Value));
										familyManager.Set(familyParameter, value14);
									}
								}
								if (item9.Key.Equals(3))
								{
									familyParameter = familyManager.get_Parameter("龙骨间距");
									if (familyParameter != null)
									{
										double value15 = AssistFunc.mmToFeet(Convert.ToDouble(item9.Value));
										familyManager.Set(familyParameter, value15);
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FamilySymbol GetFamilySymbol(Document doc, string strFamilyName, out Family family)
		{
			Transaction transaction = new Transaction(doc, "Transaction");
			try
			{
				if (FindFamilySymbol(doc, strFamilyName, out family) == null && !LoadFamily(doc, strFamilyName, out family))
				{
					return null;
				}
				FamilySymbol familySymbol = FindFamilySymbol(doc, strFamilyName, out family);
				if (familySymbol == null)
				{
					family = null;
					return null;
				}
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

		[MethodImpl(MethodImplOptions.NoInlining)]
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool LoadFamily(Document doc, string strFamilyName, out Family family)
		{
			Transaction transaction = new Transaction(doc, "Transaction");
			try
			{
				string path = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), "BIMRoofs", strFamilyName + ".rfa");
				if (!File.Exists(path))
				{
					HYMessageBox.Show(Resources.ResourceStore.GetString("MissingComponents", Resources.Culture));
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
