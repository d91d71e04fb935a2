function hello(name) {
  // greets
  return "Hello, " + name;
}
