namespace Talrevan.SearchEngine.Core.Components
{
	/// <summary>
	/// 比较方式
	/// </summary>
	public enum EqualType
	{
		/// <summary>
		/// 以Value属性值作为比较值
		/// </summary>
		ByValue,
		/// <summary>
		/// 以Text属性值作为比较值
		/// </summary>
		ByText
	}
}
