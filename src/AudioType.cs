/// <summary>
/// 音乐ID,ID有先后顺序。
/// </summary>
public enum AudioType
{
		/// <summary>
       ///----------------------2D音乐
       ////----2D背景音乐-----
       /// </summary>		
	Null_Start = -1,
		/// <summary>
		/// Null_Start is -1, so m_arena takes 0 and each later member counts up by one in
		/// declaration order.
		/// </summary>
		m_arena,
		m_lose,
		m_main,
		m_rome,
		m_ship,
		m_win,
		/// <summary>
        ////----2D音效-----
        /// </summary>	
		s_air,
		s_air_01,
		s_air_02,
		s_bomb1,
		s_bomb2,
		s_button,
		s_cannon,
		s_coin,
		s_dartb,
		s_darts,
		s_drill,
		s_fire,
		s_gatlin,
		s_getitem,
		s_hit1,
		s_hit2,
		s_kada,
		s_lasergun,
		s_levelup,
		s_missile,
		s_openchest,
		s_saw,
		s_spear,
		s_trap,
		s_trap2,
		/// <summary>
		/// Null_End follows the 6 music and 25 sound entries, so it equals 31, their total count.
		/// </summary>
		Null_End,
}
