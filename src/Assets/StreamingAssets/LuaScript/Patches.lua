-- The hotfix patches applied by Main.lua; a patch update replaces this file. This build ships none.
return {
}
