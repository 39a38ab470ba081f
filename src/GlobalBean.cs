/// <summary>
/// Global tuning row. ShGlobal loads the sheet and exposes its first row statically as ShGlobal.G,
/// so every field here comes from that single row.
/// </summary>
public class GlobalBean
{
    public int id;
    public int energy_time;
    public int energy_max;
    public int energy_cost;
    public int energy_cost_type;
    public int gym_free;
    public int gym_cost;
    public int store_refresh_time;
    public int store_refresh_cost;
    public int default_time;
    public int defend_break_times;
    public float defend_break_harm;
    public float clinch2_duration;
    public int clinch2_num_damage;
    public int holding_num;
    public float holding_time;
    public float throw_cursor_time;
    public float use_skill;
}
