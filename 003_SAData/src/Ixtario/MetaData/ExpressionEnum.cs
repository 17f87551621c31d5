namespace Ixtario.MetaData
{
	public enum ExpressionType
	{
		SQL_select = 0,
		SQL_update = 1,
		SQL_delete = 2,
		SQL_insert = 3,
		SQL_select_new = 4,
		SQL_restriction = 5,
		SQL_for_update_procedure = 6,
		SQL_indexed_view = 7,
		TSQL_Procedure_insert = 20,
		TSQL_Procedure_update = 21,
		TSQL_Procedure_delete = 22,
		TSQL_Function_check = 30,
		TSQL_Function_init = 31,
		TSQL_Function_system = 32,
		CSharp_ClassDefinition = 40,
		// имена DBEditor: запрос списка значений реквизита, ограничение реквизита (IDMember > 0) и формы (IDMember = 0)
		Query = SQL_select,
		/// <summary>
		/// MemberConstraint and FormConstraint both equal SQL_restriction (5), so a switch cannot
		/// list them as separate cases.
		/// </summary>
		MemberConstraint = SQL_restriction,
		FormConstraint = SQL_restriction
	}
}
