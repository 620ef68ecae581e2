/*
 * Carries a service's version text, which is empty unless set.
 */
namespace NetworkResurrector.Server.PublishedLanguage.Dto;

public class ServiceVersion
{
    public string Version { get; set; } = "";
}
