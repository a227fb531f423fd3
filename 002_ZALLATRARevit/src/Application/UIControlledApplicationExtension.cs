using Autodesk.Revit.UI;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.AddIn.Commands;
using ZALLATRA.Revit.Logic.Parameters;
using ZALLATRA.Revit.Logic.Parameters.Shared;
using ZALLATRA.Revit.Ribbon;
using ZALLATRA.Revit.Updaters;
using ZALLATRA.Revit.Utils.Updaters;
using ZALLATRA.UI.Windows;
using System.Runtime.CompilerServices;

namespace ZALLATRA.Revit.Application
{
    public static class UIControlledApplicationExtension
    {
        /// <summary>
        /// Starts the fluent startup chain. The builder keeps both the application name and Revit's
        /// UI application, so each later step can reach either of them.
        /// </summary>
        public static ExternalApplicationBuilder StartBuilding(this UIControlledApplication uiControlledApplication, string applicationName)
        {
            return new ExternalApplicationBuilder(applicationName, uiControlledApplication);
        }
    }
}
