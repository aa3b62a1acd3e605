// Stand-in for ABP's "abp install-libs": copies the npm files that the abp.resourcemapping.js
// files (the packages' own and the project's) map from @node_modules to @libs (wwwroot/libs).
// Usage: node install-libs.js <project folder>
const fs = require("fs");
const path = require("path");

const project = path.resolve(process.argv[2] || ".");
const nodeModules = path.join(project, "node_modules");
const libs = path.join(project, "wwwroot", "libs");

function mappingFiles() {
  const files = [];
  for (const entry of fs.readdirSync(nodeModules)) {
    const dirs = entry.startsWith("@")
      ? fs.readdirSync(path.join(nodeModules, entry)).map((d) => path.join(entry, d))
      : [entry];
    for (const dir of dirs) {
      const file = path.join(nodeModules, dir, "abp.resourcemapping.js");
      if (fs.existsSync(file)) files.push(file);
    }
  }
  const own = path.join(project, "abp.resourcemapping.js");
  if (fs.existsSync(own)) files.push(own);
  return files;
}

function resolve(p) {
  return p.replace("@node_modules", nodeModules).replace("@libs", libs);
}

// A source is a path whose last segment may hold "*" wildcards.
function expand(source) {
  const dir = path.dirname(source);
  const pattern = path.basename(source);
  if (!pattern.includes("*")) return fs.existsSync(source) ? [source] : [];
  if (!fs.existsSync(dir)) return [];
  const regex = new RegExp("^" + pattern.split("*").map((s) => s.replace(/[.+?^${}()|[\]\\]/g, "\\$&")).join(".*") + "$");
  return fs.readdirSync(dir)
    .filter((name) => regex.test(name) && fs.statSync(path.join(dir, name)).isFile())
    .map((name) => path.join(dir, name));
}

let copied = 0;
for (const file of mappingFiles()) {
  const mappings = require(file).mappings || {};
  for (const [from, to] of Object.entries(mappings)) {
    const target = resolve(to);
    for (const source of expand(resolve(from))) {
      const destination = to.endsWith("/") ? path.join(target, path.basename(source)) : target;
      fs.mkdirSync(path.dirname(destination), { recursive: true });
      fs.copyFileSync(source, destination);
      copied++;
    }
  }
}
console.log(`install-libs: ${copied} files copied to ${libs}`);
