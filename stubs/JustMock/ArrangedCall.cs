// Stand-in for the Telerik JustMock package (see Mock.cs): the arrangements a mock answers with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;

namespace Telerik.JustMock.Helpers
{
    public abstract class ArrangedCall
    {
        private readonly MethodInfo method;
        private readonly Func<object, bool>[] matchers;

        protected ArrangedCall(MethodInfo method, Func<object, bool>[] matchers)
        {
            this.method = method;
            this.matchers = matchers;
        }

        internal object Value { get; set; }

        internal bool Matches(MethodInfo called, object[] arguments)
        {
            return called == method && matchers.Zip(arguments, (matcher, argument) => matcher(argument)).All(ok => ok);
        }
    }

    public class ArrangedCall<TResult> : ArrangedCall
    {
        internal ArrangedCall(MethodInfo method, Func<object, bool>[] matchers) : base(method, matchers)
        {
        }

        public void Returns(TResult value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Answers each call on the mock with the value of the latest matching arrangement, or with the
    /// return type's default when none matches.
    /// </summary>
    internal class ArrangedCalls : IInterceptor
    {
        private readonly List<ArrangedCall> arranged = new List<ArrangedCall>();

        public void Add(ArrangedCall call)
        {
            arranged.Add(call);
        }

        public void Intercept(IInvocation invocation)
        {
            ArrangedCall match = arranged.LastOrDefault(call => call.Matches(invocation.Method, invocation.Arguments));
            Type returnType = invocation.Method.ReturnType;
            if (match != null)
            {
                invocation.ReturnValue = match.Value;
            }
            else if (returnType.IsValueType && returnType != typeof(void))
            {
                invocation.ReturnValue = Activator.CreateInstance(returnType);
            }
        }
    }
}
