/*
 * Declares the seven notices a com.brivovo.SwipeListener receives; each takes a SwipeEvent and
 * returns nothing. In every Register attribute, the first two strings give the Java method name
 * and its JNI signature. The third string names the handler method and the assembly,
 * MPR100BindingsLibrary, where the runtime finds the delegate that Java calls.
 */
using System;
using Android.Runtime;

namespace Com.Brivovo {
	/// <summary>
	/// Java com.brivovo.SwipeListener: what a SwipeHandler tells its listener. Each connector
	/// names ISwipeListenerInvoker, which turns Java calls into calls on the managed object.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/SwipeListener", "", "Com.Brivovo.ISwipeListenerInvoker")]
	public interface ISwipeListener : IJavaObject {

		/// <summary>
		/// The handler name must match a static method on ISwipeListenerInvoker exactly; renaming
		/// either side breaks the link between Java and this method.
		/// </summary>
		[Register ("onConnected", "(Lcom/brivovo/SwipeEvent;)V", "GetOnConnected_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnConnected (global::Com.Brivovo.SwipeEvent p0);

		[Register ("onDisconnected", "(Lcom/brivovo/SwipeEvent;)V", "GetOnDisconnected_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnDisconnected (global::Com.Brivovo.SwipeEvent p0);

		[Register ("onICDetected", "(Lcom/brivovo/SwipeEvent;)V", "GetOnICDetected_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnICDetected (global::Com.Brivovo.SwipeEvent p0);

		[Register ("onParseData", "(Lcom/brivovo/SwipeEvent;)V", "GetOnParseData_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnParseData (global::Com.Brivovo.SwipeEvent p0);

		/// <summary>
		/// Shares the Java name onReadData with EMVListener, but here the signature takes a
		/// SwipeEvent and returns void, so the two are separate bindings.
		/// </summary>
		[Register ("onReadData", "(Lcom/brivovo/SwipeEvent;)V", "GetOnReadData_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnReadData (global::Com.Brivovo.SwipeEvent p0);

		[Register ("onStarted", "(Lcom/brivovo/SwipeEvent;)V", "GetOnStarted_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnStarted (global::Com.Brivovo.SwipeEvent p0);

		[Register ("onStopped", "(Lcom/brivovo/SwipeEvent;)V", "GetOnStopped_Lcom_brivovo_SwipeEvent_Handler:Com.Brivovo.ISwipeListenerInvoker, MPR100BindingsLibrary")]
		void OnStopped (global::Com.Brivovo.SwipeEvent p0);
	}
}
