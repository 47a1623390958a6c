// Stand-in for Boo.Lang, which NuGet does not serve: BtRate and BtUi import it and use nothing from it.
namespace Boo.Lang { }
