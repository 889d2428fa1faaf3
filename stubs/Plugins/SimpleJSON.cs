// Stand-in for the SimpleJSON plug-in: FlipperGameState imports the namespace and calls nothing in it.
namespace SimpleJSON { }
