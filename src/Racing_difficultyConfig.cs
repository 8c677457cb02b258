/*
 * One difficulty row: id, description, length and wayID list.
 */
using UnityEngine;

public class Racing_difficultyConfig {
	public int id;
	public string description;
	public int length;
	public int[] wayID;
}
