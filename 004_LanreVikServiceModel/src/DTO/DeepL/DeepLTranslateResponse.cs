/*
 * Plain data shapes for a JSON-RPC reply: the envelope carries an id and a Result, which holds
 * source and target languages plus a list of translations.
 */
namespace LanreVik.ServiceModel.DTO.DeepL;
public class Job
{
    public string kind { get; set; }
    public string raw_en_sentence { get; set; }
}
public class Result
{
    public string source_lang { get; set; }
    public int source_lang_is_confident { get; set; }
    public string target_lang { get; set; }
    public List<Translation> translations { get; set; }
}

public class DeepLTranslateResponse
{
    public int id { get; set; }
    public string jsonrpc { get; set; }
    public Result result { get; set; }
}
