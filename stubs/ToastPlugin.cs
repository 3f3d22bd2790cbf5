// Stand-in for the Android toast plug-in (ToastPlugin): the toast is printed.
using System;

namespace ToastPlugin
{
    public static class ToastHelper
    {
        public static void ShowToast(string text, bool isLong)
        {
            Console.WriteLine("[toast] " + text);
        }
    }
}
