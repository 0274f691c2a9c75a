/*
 * Selection filters for Revit's interactive picking, plus string constants and a simple data class
 * for roof components. Each filter stores the Document passed to its constructor and uses it to
 * resolve references. WallFaceFilter accepts walls and three other categories, and lets faces, cut
 * edges and linear references through. RoofsFilter accepts roof elements and any reference that
 * belongs to a roof. WallFilter accepts straight walls, optionally only those parallel to a given
 * line, and allows no references.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit;
using HYRGeometry;

namespace RoofComponents
{
    public class WallFaceFilter : ISelectionFilter
    {
        private Document m_doc;

        public WallFaceFilter(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// Walls pass by a type test; any other element passes only if its category id equals one
        /// of three fixed built-in ids.
        /// </summary>
        public bool AllowElement(Element elem)
        {
            if (elem is Wall)
            {
                return true;
            }
            else if (elem.Category.Id.IntegerValue == -2000586)
            {
                return true;
            }
            else if (elem.Category.Id.IntegerValue == -2000581)
            {
                return true;
            }
            else if (elem.Category.Id.IntegerValue == -2000582)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// For a surface reference, the face is resolved through the document. Non-face geometry is
        /// rejected, and so is a planar face whose normal is almost +Z or -Z, which is a horizontal
        /// face. A vertical face with normal (1,0,0) or any curved face passes. Cut-edge and linear
        /// references always pass, and every other reference type is rejected.
        /// </summary>
        public bool AllowReference(Reference refer, XYZ pos)
        {
            if (refer.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE)
            {

                Face face = m_doc.GetElement(refer).GetGeometryObjectFromReference(refer) as Face;
                if (null == face)
                {
                    return false;
                }
                else if (face.GetType() == typeof(PlanarFace))
                {
                    PlanarFace pface = face as PlanarFace;
                    if (pface.FaceNormal().IsAlmostEqualTo(XYZ.BasisZ) || pface.FaceNormal().IsAlmostEqualTo(-XYZ.BasisZ))
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (refer.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_CUT_EDGE)
            {
                return true;
            }
            else if (refer.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_LINEAR)
            {
                return true;
            }
            return false;
        }
    }
    public class RoofsFilter : ISelectionFilter
    {
        private Document m_doc;

        public RoofsFilter(Document doc)
        {
            m_doc = doc;
        }

        public bool AllowElement(Element elem)
        {
            if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Roofs)
            {
                return true;
            }
            return false;
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            // The test uses the category of the element that owns the reference, so any face or
            // edge of a roof is accepted.
            if (m_doc.GetElement(reference).Category.Id.IntegerValue == (int)BuiltInCategory.OST_Roofs)
            {
                return true;
            }
            return false;
        }
    }
    public class WallFilter : ISelectionFilter
    {
        private Document m_doc;
        /// <summary>
        /// An optional line; when it is null, no direction constraint applies.
        /// </summary>
        private Line m_line;

        public WallFilter(Document doc, Line line)
        {
            m_doc = doc;
            m_line = line;
        }

        public bool AllowElement(Element elem)
        {
            if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Walls)
            {
                // The null-conditional chain yields null for a non-Wall element or a wall without
                // a curve location, and `is Line` is false for null. Arc walls fail too.
                Curve curve = ((elem as Wall)?.Location as LocationCurve)?.Curve;
                if (!(curve is Line))
                {
                    return false;
                }
                if (m_line != null)
                {
                    // Only walls whose direction Geometry.IsParallel judges parallel to m_line are
                    // kept.
                    if (Geometry.IsParallel(m_line.Direction, (curve as Line).Direction))
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            return false;
        }
        public bool AllowReference(Reference reference, XYZ pos)
        {
            // This always returns false, so only whole elements can be picked, never faces or
            // edges.
            return false;
        }
    }
    public class ComponentsData
    {
        /// <summary>
        /// FileName and Root are ASCII identifiers. The remaining constants are Chinese text
        /// values.
        /// </summary>
        public const string FileName = "RoofComponents";
        public const string Root = "Components";
        public const string AlongWall = "沿墙布置";
        public const string Free = "自由布置";
        public const string FlatRoof = "平屋面";
        public const string SlopeRoof = "坡屋面";
        public const string YKTY = "檐口挑檐";
        public const string YG = "檐沟";
        public const string WMCRK = "屋面出入口";
        public const string BXF = "变形缝";
        public const string GDCWM = "管道穿屋面";
        public const string YCCWM = "烟囱穿屋面";
        public const string TC = "天窗";
        public const string WMJXK = "屋面检修孔";
        public const string YK = "檐口";
        public const string PY = "坡檐";
        public const string YSXS = "硬山、悬山";
        public const string XC = "斜窗";
    }

    public class RoofComponents
    {
        /// <summary>
        /// This is a plain holder: each property wraps its backing field without any checks, so
        /// null or empty values are stored as given.
        /// </summary>
        private string _Name;
        private string _Category;
        private string _Type;
        private string _Way;
        public string Name { get => _Name; set => _Name = value; }
        public string Category { get => _Category; set => _Category = value; }
        public string Type { get => _Type; set => _Type = value; }
        public string Way { get => _Way; set => _Way = value; }
    }
}
