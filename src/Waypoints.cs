/*
 * Holds a fixed table of which named paths can be reached from this one. GetValidPaths appends the
 * neighbours of pathName to a list kept on the instance and returns that same list. A caller
 * should read the result and then call RemoveAll before asking again, or entries pile up.
 */
using System.Collections.Generic;
using UnityEngine;

public class Waypoints : MonoBehaviour {

	// Set in the scene for a Waypoints the engine makes, or by the constructor below in code.
	public string pathName;


	/// <summary>
	/// Only ever filled and cleared, never replaced, so a list a caller holds changes along with
	/// it.
	/// </summary>
	List<string> PathList = new List<string> ();

	public Waypoints()
	{
	}

	/// <summary>
	/// Only sets the name; the list starts empty, as with the parameterless constructor.
	/// </summary>
	public Waypoints(string pathName)
	{
		this.pathName = pathName;
	}

	void Start()
	{

	}

	void Update()
	{

	}


	/// <summary>
	/// Example: pathName Path_5 gives Path_6 and Path_4 on a fresh list, and a second call without
	/// RemoveAll gives both twice. A name not in the table adds nothing. Some links are one-way:
	/// Path_7 leads to Path_6, but Path_6 lists only Path_5 and Path_3.
	/// </summary>
	public List<string> GetValidPaths()
	{
		if (pathName == "Path_1") {
			PathList.Add ("Path_2");
			PathList.Add ("Path_3");
			PathList.Add ("Path_22");
		} else if (pathName == "Path_2") {
			PathList.Add ("Path_1");
			PathList.Add ("Path_3");
			PathList.Add ("Path_4");
		} else if (pathName == "Path_3") {
			PathList.Add ("Path_1");
			PathList.Add ("Path_2");
			PathList.Add ("Path_4");
		} else if (pathName == "Path_4") {
			PathList.Add ("Path_3");
			PathList.Add ("Path_2");
			PathList.Add ("Path_5");
		} else if (pathName == "Path_5") {
			PathList.Add ("Path_6");
			PathList.Add ("Path_4");
		} else if (pathName == "Path_6") {
			PathList.Add ("Path_5");
			PathList.Add ("Path_3");
		} else if (pathName == "Path_7") {
			PathList.Add ("Path_8");
			PathList.Add ("Path_6");
		} else if (pathName == "Path_8") {
			PathList.Add ("Path_7");
			PathList.Add ("Path_5");
		} else if (pathName == "Path_9") {
			PathList.Add ("Path_7");
			PathList.Add ("Path_8");
			PathList.Add ("Path_10");
		} else if (pathName == "Path_10") {
			PathList.Add ("Path_9");
			PathList.Add ("Path_11");
		} else if (pathName == "Path_11") {
			PathList.Add ("Path_10");
			PathList.Add ("Path_12");
		} else if (pathName == "Path_12") {
			PathList.Add ("Path_13");
			PathList.Add ("Path_11");
			PathList.Add("Path_14");
		} else if (pathName == "Path_13") {
			PathList.Add ("Path_12");
			PathList.Add ("Path_15");
		} else if (pathName == "Path_14") {
			PathList.Add ("Path_12");
			PathList.Add ("Path_15");
			PathList.Add ("Path_18");
		} else if (pathName == "Path_15") {
			PathList.Add ("Path_14");
			PathList.Add ("Path_13");
			PathList.Add ("Path_17");
		} else if (pathName == "Path_16") {
			PathList.Add ("Path_15");
			PathList.Add ("Path_17");
		} else if (pathName == "Path_17") {
			PathList.Add ("Path_16");
			PathList.Add ("Path_19");
		} else if (pathName == "Path_18") {
			PathList.Add ("Path_14");
			PathList.Add ("Path_17");
			PathList.Add ("Path_15");
			PathList.Add ("Path_19");
			PathList.Add ("Path_20");
		} else if (pathName == "Path_19") {
			PathList.Add ("Path_21");
			PathList.Add ("Path_19");
		} else if (pathName == "Path_20") {
			PathList.Add ("Path_21");
			PathList.Add ("Path_18");
			PathList.Add ("Path_19");
			PathList.Add ("Path_22");
		} else if (pathName == "Path_21") {
			PathList.Add ("Path_20");
			PathList.Add ("Path_22");
		} else if (pathName == "Path_22") {
			PathList.Add ("Path_21");
			PathList.Add ("Path_1");
			PathList.Add ("Path_20");
		}
		return PathList;
	}

	/// <summary>
	/// Empties the same list GetValidPaths returned, so a caller still holding it sees it empty
	/// too.
	/// </summary>
	public void RemoveAll()
	{
		PathList.Clear ();
	}

}
