/*
 * Turns result dictionaries into email objects through one lazily created shared instance: each
 * top-level key and its nested dictionary become an EmailList, and a success result is wrapped
 * with its EmailList in an EmailModel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Emailsystem
{
    // Singleton
    static private Emailsystem _instance;

    // Constructor
    private Emailsystem()
    {
    }

	void Start () {            
	
	}
	
	void Update () {
	
	}

	
	public static Emailsystem GetInstance()
    {
        // The instance is created on the first call and reused afterwards.
        if (_instance == null)
        {
            _instance = new Emailsystem();
        }
        return _instance;
    }

    public List<EmailList> GetEmailList(Dictionary<string, object> dicRst)
    {
        List<EmailList> lsEmail = new List<EmailList>();
        foreach (string key in dicRst.Keys)
        {
            // A value that is not a dictionary becomes null here and is still passed on.
            Dictionary<string, object> dicEmail = dicRst[key] as Dictionary<string, object>;
            EmailList emailList = new EmailList(key, dicEmail);
            lsEmail.Add(emailList);
        }
        return lsEmail;
    }
    public EmailModel GetEmailSuccess(EmailList emailList, Dictionary<string, object> dicRst)
    {
        EmailModel emailModel = new EmailModel(emailList, dicRst);
        return emailModel;
    }
}
