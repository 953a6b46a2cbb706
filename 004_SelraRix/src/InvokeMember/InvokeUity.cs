/*
 * Calls methods and sets fields by name through reflection, reaching both public and non-public
 * members. Each helper checks its inputs and then calls Type.InvokeMember with the matching
 * BindingFlags. Any exception, including a missing member or mismatched arguments, is caught and
 * logged through DebugUtility.Debug instead of being thrown. Failure is reported as null or false,
 * so callers cannot tell a failed call from a method that returned null or has no return value.
 */
using System;
using System.Reflection;
using DebugException;

namespace InvokeMember
{
    /// <summary>
    /// 采用反射调用类其他成员或方法
    /// </summary>
    public class InvokeUity
    {
        /// <summary>
        /// 调用实例函数
        /// </summary>
        /// <param name="instance">实例</param>
        /// <param name="functionName">函数名</param>
        /// <param name="args">参数</param>
        /// <returns>函数返回值</returns>
        public static object InvockFunction(object instance, string functionName, object[] args)
        {
            if (instance == null || functionName == null || functionName.Length == 0)
            {
                DebugUtility.Debug(string.Format("InvockStaticFunction instance:{0}, functionName:{1}", 
                    instance, functionName));
                return null;
            }
            // 函数的隐藏特性（BindingFlags） ==》 Public NonPublic 成员的类型 InvokeMethod
            try
            {
                // The instance's runtime type is searched, so members declared on its actual class
                // are found, but private members of its base classes are not. The default binder
                // picks an overload from the runtime types of args, and a null args array calls a
                // method with no parameters.
                return instance.GetType().InvokeMember(functionName,
                     BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod,
                     null,
                     instance,
                     args);
            }
            catch (Exception)
            {
                // Exceptions thrown inside the invoked method also land here, wrapped in
                // TargetInvocationException, and are reduced to this log line.
                DebugUtility.Debug(string.Format("InvockFunction.{0}, type:{1} exec ERROR.",
                    functionName,instance.GetType().Name));
            }
            return null;
        }

        /// <summary>
        /// 调用私有字段
        /// </summary>
        /// <param name="instance">实例</param>
        /// <param name="fieldName">字段</param>
        /// <param name="value">值</param>
        /// <returns>是否设置成功</returns>
        public static bool InvockSetField(object instance, string fieldName, object value)
        {
            if (instance == null || fieldName == null || fieldName.Length == 0)
            {
                DebugUtility.Debug(string.Format("InvockStaticFunction instance:{0}, fieldName:{1}",
                    instance, fieldName));
                return false;
            }
            // 函数的隐藏特性（BindingFlags） ==》 Public NonPublic 成员的类型 SetField
            try
            {
                // The value is wrapped as the single argument that SetField expects; a value whose
                // type doesn't fit the field makes InvokeMember throw, and the method then returns
                // false.
                instance.GetType().InvokeMember(fieldName,
                     BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetField,
                     null,
                     instance,
                     new object[]{value});
            }
            catch (Exception)
            {
                DebugUtility.Debug(string.Format("InvockSetField.{0}, type:{1} exec ERROR.",
                    fieldName, instance.GetType().Name));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 调用静态函数
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="functionName">函数名</param>
        /// <param name="args">参数</param>
        /// <returns>函数返回值</returns>
        public static object InvockStaticFunction(Type type, string functionName, object[] args)
        {
            if (type == null || functionName == null || functionName.Length == 0)
            {
                DebugUtility.Debug(string.Format("InvockStaticFunction Type:{0}, functionName:{1}", type, functionName));
                return null;
            }
            // 函数的隐藏特性（BindingFlags） ==》 Public NonPublic 成员的类型 InvokeMethod & Static
            try
            {
                // No target object is passed because only static members are searched; an instance
                // method with the given name is not found, and the call falls into the catch.
                return type.InvokeMember(
                functionName,
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                null,
                null,
                args);
            }
            catch (Exception)
            {
                DebugUtility.Debug(string.Format("InvockStaticFunction.{0}, type:{1} exec ERROR.",
                    functionName, type));
                return null;
            }
        }
    }
}
