using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace DalviVo.Utils
{
    /// <summary>
    /// 轉換反序列化設計器檔案成播放器對象所使用的 Binder
    /// </summary>
    internal class DesignerToPlayerBinder : SerializationBinder
    {
        /// <summary>
        /// 要替換的程式集名稱清單
        /// </summary>
        private List<string> listTitleReplace = new List<string> 
        {
            "Designer",     // for TaldeNex5
            "Editor Pro",   // for TaldeNex6
            "ValvaRel WEB1"
        };      
        #region === SerializationBinder 方法實做 ===

        /// <summary>
        /// 取得要序列化的程式集中的型別
        /// </summary>
        /// <param name="assemblyName">設計器中程式集名稱</param>
        /// <param name="typeName">設計器中型別名稱</param>
        /// <returns>播放器的型別</returns>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // Every listed title is rewritten to this assembly's simple name, so files saved by
            // the designer resolve to the player's types.
            string newName = Assembly.GetExecutingAssembly().GetName().Name;

             // Each title is replaced as a plain substring wherever it appears, in list order;
             // with a new name "X", "Designer.Item, Designer" becomes "X.Item, X".
             foreach (string title in listTitleReplace)
             {
                 typeName = typeName.Replace(title, newName);
                 assemblyName = assemblyName.Replace(title, newName);
             }

            // Type.GetType returns null instead of throwing when no such type is found, so the
            // check below covers unknown names.
            System.Type type = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            // Only the exam's own types and lists of them are read; a file naming any other type is refused.
            if (type == null || !IsExamType(type))
            {
                throw new SerializationException("The file holds a type that is not part of an exam: " + typeName);
            }
            return type;
        }

        private static bool IsExamType(System.Type type)
        {
            if (type.IsGenericType)
            {
                // A generic type passes only as List<T> whose arguments pass too, so nested lists
                // are checked all the way down.
                return type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments().All(IsExamType);
            }
            return type.Assembly == typeof(DesignerToPlayerBinder).Assembly || type.IsPrimitive || type == typeof(string);
        }
        #endregion
    }
}
