namespace Ixtario.Tasks
{
	public enum TypeOfTasks
	{
		ControlModule		= 0,		//Тип задачи программа управления модулем разграничения прав доступа
		LinkModule			= 1,		//Тип задачи BR-Tool
		WebServer			= 2,		//Тип задачи Сокет-сервер
		MailServer			= 3			//Тип задачи Почта
	};
}
