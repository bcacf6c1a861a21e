/*
 * Holds a name and phone number for a user.
 */
using UnityEngine;

public class User : MonoBehaviour
{
	public string phoneNO;
	public string name;
	public User() { }

	public User(string name, string phoneNO)
	{
		this.phoneNO = phoneNO;
		this.name = name;
	}
}
