/*
 * Plain data record for one map: names, route and minimap asset names, NPC count, gold, rounds,
 * rewards, timings and a tip; it has no behavior.
 */
using System.Collections.Generic;

public class s_map
{
	public string m_name;
	public string m_show_name;
	public string m_show_Pic_name;
	
	public string m_point;//路线图
	public string m_swa;//终点路线
	public string m_minmap;//小地图
	
    	public int m_npc_moto;
    	public int m_gold;
    
	public int m_round;
	
	
	//玩家总汇
	public List<float> m_performance= new List<float>();
	
	public List<int> m_reward= new List<int>();
	
	//地图类型 0 java 1 ai 2 主动小怪
	public int m_category=0;
    
	//将点
	public List<int> m_ai_Date= new List<int>();	
	public int m_inJl=0;//进入视野距离
	public int m_CutMass=0;//细分质量更好
	
	public int min_map_size;
	
	public int tt_time;
	public int ft_time;
	public int fl_time;
	public int xianshi_time=0;
	
	public string m_tip;
}
