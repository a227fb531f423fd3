/*
 * Starts the fluent startup chain by wrapping the Revit application and the add-in's name in a new
 * builder.
 */
using Autodesk.Revit.UI;

namespace ZALLATRA.Revit.Application
{
    public static class UIControlledApplicationExtension
    {
        public static ExternalApplicationBuilder StartBuilding(this UIControlledApplication uiControlledApplication, string applicationName)
        {
            return new ExternalApplicationBuilder(applicationName, uiControlledApplication);
        }
    }
}
