// Stand-in for the Telerik JustMock package, which no registry here serves. It holds only what the
// tests call: Mock.Create<T>(), Mock.Arrange(() => call).Returns(value) and Arg.AnyInt. Castle
// DynamicProxy makes the mock object; the interceptor answers a call with the value arranged for it.
using System;
using System.Linq;
using System.Linq.Expressions;
using Castle.DynamicProxy;
using Telerik.JustMock.Helpers;

namespace Telerik.JustMock
{
    public static class Mock
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public static T Create<T>() where T : class
        {
            return (T)Generator.CreateClassProxy(typeof(T), new ArrangedCalls());
        }

        /// <summary>
        /// Records the call in the expression on its mock; each argument is either Arg.AnyInt or a
        /// value that the call must equal.
        /// </summary>
        public static ArrangedCall<TResult> Arrange<TResult>(Expression<Func<TResult>> call)
        {
            MethodCallExpression body = (MethodCallExpression)call.Body;
            object mock = Evaluate(body.Object);
            ArrangedCalls calls = ((IProxyTargetAccessor)mock).GetInterceptors().OfType<ArrangedCalls>().Single();
            Func<object, bool>[] matchers = body.Arguments.Select(Matcher).ToArray();
            ArrangedCall<TResult> arranged = new ArrangedCall<TResult>(body.Method, matchers);
            calls.Add(arranged);
            return arranged;
        }

        private static Func<object, bool> Matcher(Expression argument)
        {
            MemberExpression member = argument as MemberExpression;
            if (member != null && member.Member.DeclaringType == typeof(Arg))
            {
                return value => value is int;
            }
            object expected = Evaluate(argument);
            return value => Equals(expected, value);
        }

        private static object Evaluate(Expression expression)
        {
            return Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
        }
    }

    public static class Arg
    {
        /// <summary>Matches any int when used as an argument inside Mock.Arrange.</summary>
        public static int AnyInt
        {
            get { return 0; }
        }
    }
}
