/// <summary>
/// One row of gym training settings; ShGym loads these rows and exposes the first as the static
/// ShGym.G.
/// </summary>
public class GymBean
{
    public int id;
    public string training_section;
    public string training_point;
    public int weightlifting_number;
    public double weightlifting_time;
    public double weightlifting_increase;
    public double weightlifting_reduce;
    public double weightlifting_reduce_frequency;
    public int boxing_number;
    public double boxing_time;
    public int rope_number;
    public double rope_inner;
    public double rope_outer;
    public double rope_reduce;
}
