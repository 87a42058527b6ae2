/*
 * Declares four side values: Top, Bottom, Left and Right.
 */
namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    public enum ArrowPosition
    {
        Top, Bottom, Left, Right
    }



}
