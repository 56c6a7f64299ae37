// Stand-in for the Prime31 REST kit's namespace (not served by any registry): CharacterHealth
// imports it and uses nothing of it.
namespace P31RestKit
{
}
