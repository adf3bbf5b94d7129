/*
 * Attribute placed at most once on a field to hold its display message; the text is given to the
 * constructor and read back through Message.
 */
using System;

namespace FormatChecker
{
    /// <summary>
    /// エラー／注意メッセージの表示文字列を格納する属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class MessageAttribute : Attribute
    {
        /// <summary>
        /// メッセージ文字列
        /// </summary>
        public string Message { get; private set; }

        public MessageAttribute(string message)
        {
            this.Message = message;
        }
    }
}
