/*
 * Appends the text form of a LINQ expression tree, as Expression.ToString renders it.
 */
using System.Text;
using System.Linq.Expressions;

namespace System.Text
{
    public static class StringBuilderExtensions
    {
        public static void Append(this StringBuilder builder, Expression expression)
        {
            builder.Append(expression.ToString());
        }
    }
}
