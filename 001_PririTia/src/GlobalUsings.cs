// raldaDex is the add-in class aeCore under its other name.
global using raldaDex = PririTia.aeCore;
