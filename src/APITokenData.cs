/*
 * Serializable holders for an API token and a UserObject response.
 */
using System;

[Serializable]
public class APIToken
{
	public string token;
}



[Serializable]
public class ResponceObject{
	public UserObject object_val;
}
