// raldaDex is the add-in class aeCore under its other name (shared/DESIGN.md, "raldaDex is aeCore").
global using raldaDex = PririTia.aeCore;
