using System.Collections.Generic;

/// <summary>
/// The content of a mail, as the server answers when it is opened.
/// </summary>
public class EmailModel
{
	public EmailList emailList;
	public Dictionary<string, object> data;

	public EmailModel(EmailList emailList, Dictionary<string, object> data)
	{
		this.emailList = emailList;
		this.data = data;
	}
}
