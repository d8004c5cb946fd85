/*
 * Plain data record for one moto: names, speed, handling, force, price, message and four int
 * lists; it has no behavior.
 */
using System.Collections.Generic;

public class s_moto
{
	public int m_max_Leve;
	public string m_name;
	public string m_show_name;
	public float m_speed;
	public float m_controllability;
	public float m_force;
	
	public float m_rmb;
	
	public string m_msg;
	
	//黄金
	public List<int> m_gold= new List<int>();
	
	public List<int> m_date1= new List<int>();
	public List<int> m_date2= new List<int>();
	public List<int> m_date3= new List<int>();
	
}
