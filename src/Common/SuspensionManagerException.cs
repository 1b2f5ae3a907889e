/*
 * Defines an exception type whose wrapping constructor sets a fixed message and keeps the caught
 * exception as its inner exception.
 */
using KTour.Interfaces;
using System;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace KTour.Common
{
    public class SuspensionManagerException : Exception
    {
        public SuspensionManagerException()
        {
        }

        public SuspensionManagerException(Exception e)
            : base("SuspensionManager failed", e)
        {
        }
    }
}
