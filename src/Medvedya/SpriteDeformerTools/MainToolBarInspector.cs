/*
 * Four toolbar inspector modes, STANDART first and therefore the default.
 */
namespace Medvedya.SpriteDeformerTools {
    public enum MainToolBarInspector {
        STANDART,
        EDIT_VERTICS,
        EDIT_BOUNDS,
        EDIT_COLOR
    }
}
