using UnityEngine;
using System;

/// <summary>
/// Declares two public `Uri` fields with initial values and a `Movement` field. It has no methods.
/// </summary>
public class Fbsharing : MonoBehaviour {
	Movement move; 
	public Uri link = new Uri( "https://www.facebook.com/examplestudio/?fref=ts" );  
	public Uri poto = new Uri( "http://i.imgur.com/cgLMRhU.jpg" ); 

}
