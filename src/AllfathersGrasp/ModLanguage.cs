/*
 * Language choices: the game's own setting, English, or German.
 */
namespace AllfathersGrasp
{
    public enum ModLanguage
    {
        Game,
        English,
        Deutsch
    }
}
