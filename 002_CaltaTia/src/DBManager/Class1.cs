/*
 * Declares an empty class with only a parameterless constructor and no behaviour.
 */
using System.IO;//对于Stream操作
using System.Collections;//用于 ArrayList类型
using CaltaTia.BasePublic;
using CaltaTia.Log;

namespace DBManager
{
	/// <summary>
	/// Class1 的摘要说明。
	/// </summary>
	public class Class1
	{
		public Class1()
		{
		}
	}
}
