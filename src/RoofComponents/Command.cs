/*
 * Runs the roof components command: it first requires a usable floor view, then hooks a
 * failure-processing handler onto the application, hands the work to RoofComponentsManage, and
 * unhooks the handler in a finally block whatever the outcome.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using WelviVio.LIB;
using HYView.View;

namespace RoofComponents
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            #region 视图检查
            HYView.CmdViewType type = HYView.CmdViewType.FloorView;
            // A nonzero return means no usable floor view was set, so the command stops before any
            // handler is attached.
            if (HYView.SwitchView.SetUsableView(type, commandData) != 0)
                return Result.Failed;
            #endregion
            HideWarningAndErroringKit hideKit = null;
            List<String> HideModeNameList = new List<string>() { "预制结构构件（拼接)" };
            try
            {
                hideKit = new HideWarningAndErroringKit(HideModeNameList, HideWarningAndErroringKit.HideKitEnum.HideWarningAndErroring);
                // Subscribing before Execute lets failures raised during the manage run reach the
                // kit.
                commandData.Application.Application.FailuresProcessing += hideKit.OnFailuresProcessing;

                return new RoofComponentsManage(commandData).Execute();

            }
            catch (Exception e)
            {
                // Revit shows this message to the user when the result is Failed.
                message = e.Message;
                return Result.Failed;
            }
            finally
            {
                // Detaching in finally keeps the handler from staying on the application after the
                // command ends.
                commandData.Application.Application.FailuresProcessing -= hideKit.OnFailuresProcessing;
            }


        }
    }
}
