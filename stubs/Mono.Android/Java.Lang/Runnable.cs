// Stand-in for java.lang.Runnable (no Java VM here): Xamarin's Runnable wraps an Action.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public sealed class Runnable : Object, IRunnable
    {
        readonly Action handler;
        public Runnable(Action handler) { this.handler = handler ?? throw new ArgumentNullException(nameof(handler)); }
        public void Run() => handler();
    }
}
