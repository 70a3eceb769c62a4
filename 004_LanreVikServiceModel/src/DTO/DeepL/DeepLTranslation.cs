namespace LanreVik.ServiceModel.DTO.DeepL;
/// <summary>
/// One translated job of the JSON-RPC reply: its candidate sentences, best first.
/// </summary>
public class Translation
{
    public List<Beam> beams { get; set; }
}
public class Beam
{
    public string postprocessed_sentence { get; set; }
}
