using System;
using System.Drawing;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ZALLATRA.Logic;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Documents;

namespace ZALLATRA.Revit.Ribbon.Definitions
{
    /// <summary>
    /// A ribbon command: its button's text and images, and the work it does in Revit.
    /// </summary>
    public abstract class ExternalCommandDefinition : IExternalCommand
    {
        protected ExternalCommandDefinition(string text, Bitmap largeImage, Bitmap image)
        {
            Text = text;
            LargeImage = largeImage;
            Image = image;
        }

        public string Text { get; }

        /// <summary>
        /// 32x32.
        /// </summary>
        public Bitmap LargeImage { get; }

        /// <summary>
        /// 16x16.
        /// </summary>
        public Bitmap Image { get; }

        protected abstract Result Execute();

        /// <summary>
        /// Refreshes the RevitContext from Revit's data and runs the command in the API context.
        /// An exception is reported through Logger and fails the command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                ServiceProvider.Get<RevitContext>().Update(commandData.Application);

                return RevitTask.InApiContext(Execute);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);

                return Result.Failed;
            }
        }
    }
}
