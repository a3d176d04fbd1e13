// Part of the stand-in Visual Studio: serves an interface with many members (DTE2, Window,
// IToolboxService, IVsToolbox2/3, IDesignerHost) by forwarding each call to the same-named public
// member of a plain object, so that only the members that are called are written.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VisualStudio
{
	internal sealed class ForwardingProxy : RealProxy, IRemotingTypeInfo
	{
		private readonly object target;
		private readonly Type[] interfaces;

		private ForwardingProxy(Type[] interfaces, object target)
			: base(interfaces[0])
		{
			this.interfaces = interfaces;
			this.target = target;
		}

		/// <summary>
		/// A proxy castable to each of the interfaces, forwarding to the target.
		/// </summary>
		public static T Create<T>(object target, params Type[] more)
		{
			return (T)new ForwardingProxy(new[] { typeof(T) }.Concat(more).ToArray(), target).GetTransparentProxy();
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			object[] args = call.Args;
			MethodInfo method = target.GetType().GetMethods()
				.FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == args.Length);
			if (method == null && call.MethodName == "GetType")
				return new ReturnMessage(interfaces[0], null, 0, call.LogicalCallContext, call);
			if (method == null)
				return new ReturnMessage(new NotImplementedException(call.MethodBase.DeclaringType.Name + "." + call.MethodName), call);
			try
			{
				object result = method.Invoke(target, args);
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}

		public string TypeName { get; set; }

		public bool CanCastTo(Type fromType, object o)
		{
			return interfaces.Any(i => fromType.IsAssignableFrom(i)) || fromType.IsInstanceOfType(target);
		}
	}
}
