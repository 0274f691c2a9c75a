/*
 * Defines two layout choices, AlongWall and Free, as a plain enum.
 */
using Autodesk.Revit.DB;

namespace RoofComponents
{
    public enum LayoutType { AlongWall, Free }
}
